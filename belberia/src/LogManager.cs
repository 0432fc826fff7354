/*
 * Collects log text in memory in a StringBuilder. Append and AppendLine add to it, ShowLog returns
 * all text so far, and PrintOnFile writes that same text to a file. Nothing in the class clears
 * it.
 */
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;

namespace belberia
{
	public class LogManager{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LogManager(){
			sb = new StringBuilder();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Append(string str){
			sb.Append(str);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AppendLine(string str){
			sb.AppendLine(str);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void PrintOnFile(string path){
			// The file is rewritten with the whole log, so it holds what ShowLog returns.
			sw = new StreamWriter(path, false);
			sw.Write(sb.ToString());
			sw.Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Wait(int delay){
			System.Threading.Thread.Sleep(delay);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ShowLog(){
			return sb.ToString();
		}

		private int waitCounter;
		/// <summary>
		/// Public, so callers can also edit the log directly; ShowLog and PrintOnFile include such
		/// edits.
		/// </summary>
		public StringBuilder sb;
		StreamWriter sw;
	}

}
