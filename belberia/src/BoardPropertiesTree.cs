/*
 * Keeps an ordered list of items that mixes boards and nested trees. Alongside it sit a flat array
 * and a name-keyed dictionary, which hold only the boards added directly to this tree. Each add
 * rebuilds the arrays as new copies one element longer. Index lookups past the end and name
 * lookups that miss return null, and memo is a free string kept for the caller.
 */
using System.Collections.Generic;

namespace belberia
{
    public class BoardPropertiesTree
    {
        private object[] treeList;
        private BoardPropertiesObject[] plainList;
        private Dictionary<string, BoardPropertiesObject> boardsDictionary;
        private string memo;
        public BoardPropertiesTree()
        {
            treeList = new object[0];
            plainList = new BoardPropertiesObject[0];
            boardsDictionary = new Dictionary<string, BoardPropertiesObject>();
        }
        public void SetMemo(string str)
        {
            memo = str;
        }
        public string GetMemo()
        {
            return memo;
        }
        public int GetLength()
        {
            return treeList.Length;
        }
        /// <summary>
        /// The item is either a BoardPropertiesObject or a BoardPropertiesTree, in the order added.
        /// </summary>
        public object GetItem(int i)
        {
            if (i >= treeList.Length)
                return null;
            return treeList[i];
        }
        /// <summary>
        /// Gives the alias, not the name used as dictionary key; a sub-tree or an index past the
        /// end gives an empty string.
        /// </summary>
        public string GetBoardName(int i)
        {
            object temp = GetItem(i);
            if (temp is BoardPropertiesObject)
            {
                BoardPropertiesObject bItem = temp as BoardPropertiesObject;
                return bItem.alias;
            }
            return "";
        }
        public bool ContainsBoard(string key)
        {
            return boardsDictionary.ContainsKey(key);
        }
        /// <summary>
        /// The board goes at the end of both lists and under its name in the dictionary; a
        /// duplicate name throws from Dictionary.Add.
        /// </summary>
        public void AddLeaf(BoardPropertiesObject bpLeaf)
        {
            List<object> items = new List<object>(treeList);
            items.Add(bpLeaf);
            treeList = items.ToArray();
            List<BoardPropertiesObject> boards = new List<BoardPropertiesObject>(plainList);
            boards.Add(bpLeaf);
            plainList = boards.ToArray();
            boardsDictionary.Add(bpLeaf.name, bpLeaf);
        }
        /// <summary>
        /// A sub-tree is kept in the tree items only; its boards are not in this tree's list or
        /// dictionary.
        /// </summary>
        public void AddNode(BoardPropertiesTree bpNode)
        {
            List<object> items = new List<object>(treeList);
            items.Add(bpNode);
            treeList = items.ToArray();
        }
        public BoardPropertiesObject GetBoard(string str)
        {
            BoardPropertiesObject temp;
            // On a miss TryGetValue leaves temp null, which is returned.
            boardsDictionary.TryGetValue(str, out temp);
            return temp;
        }
        public BoardPropertiesObject GetBoard(int i)
        {
            if (i >= plainList.Length)
                return null;
            return plainList[i];
        }
        /// <summary>
        /// Hands out the internal array itself; a later AddLeaf replaces it, so an array taken
        /// earlier does not show boards added afterwards.
        /// </summary>
        public BoardPropertiesObject[] GetBoardList()
        {
            return plainList;
        }
    }
}
