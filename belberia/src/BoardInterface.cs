/*
 * Plain data holder with five public string fields and no behaviour.
 */
namespace belberia
{
	public class BoardInterface
	{
		public string version;
		public string filename;
		public string alias;
		public string boardType;
		public string parentFolder;
		public BoardInterface()
		{
		}
	}
}
