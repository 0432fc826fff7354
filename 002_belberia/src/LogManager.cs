using System.Text;
using System.IO;
using System.Runtime.CompilerServices;

namespace belberia
{
	public class LogManager{
		/// <summary>
		/// NoInlining stops the JIT from inlining this method, so it keeps its own stack frame.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LogManager(){

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Append(string str){
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AppendLine(string str){
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void PrintOnFile(string path){

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Wait(int delay){
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ShowLog(){
			return "";
		}

		private int waitCounter;
		/// <summary>
		/// Public, so callers can change the log text directly, outside Append and AppendLine.
		/// </summary>
		public StringBuilder sb;
		StreamWriter sw;
	}

}
