/*
 * Holds one uploader job's settings: an activity and a path, plus an aux flag and a text-file
 * path. The shorter constructor leaves isAux false and txtFile null.
 */
using System.Runtime.CompilerServices;

namespace belberia
{
	public class UploaderInit
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UploaderInit(tActivityUploader activity, string str)
		{
			uploaderActivity = activity;
			hexPath = str;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UploaderInit(tActivityUploader activity, string str, bool aux, string path)
		{
			uploaderActivity = activity;
			hexPath = str;
			isAux = aux;
			txtFile = path;
		}
		
		public string hexPath;
		public string txtFile;
		public tActivityUploader uploaderActivity;
		public bool isAux;
	}
}
