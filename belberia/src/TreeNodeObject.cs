/*
 * Keeps either a memo string or any leaf object in Tag; GetMemo throws InvalidCastException when
 * Tag holds a non-string.
 */
using System.Windows.Forms;

namespace belberia
{
	public class TreeNodeObject : TreeNode
	{
		public TreeNodeObject()
		{
		}

		public void SetMemo(string str)
		{
			Tag = str;
		}
		public string GetMemo()
		{
			return (string)Tag;
		}

		public void AddNode(TreeNodeObject tno)
		{
			this.Nodes.Add(tno);
		}
		public void SetGenericLeaf(object obj)
		{
			Tag = obj;
		}
	}
}
