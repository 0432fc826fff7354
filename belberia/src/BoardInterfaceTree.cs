/*
 * Holds one level of a board tree. treeList keeps child nodes and leaves in the order they were
 * added, while leaves alone are also kept in plainList, sorted by alias, and in a dictionary keyed
 * by alias. The arrays are rebuilt on every add. The first AddLeaf or AddNode creates all three
 * containers, so lookups throw if called before either.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace belberia
{
	public class BoardInterfaceTree
	{
		object[]	treeList;
		BoardInterfaceObject[]	plainList;
		Dictionary<string, BoardInterfaceObject> interfaceDictionary;
		string memo;
		string	nodeId;
		GrantedProperties.tCluster cluster;
		
		public BoardInterfaceTree()
		{
		}
		public void SetMemo(string str)
		{
			this.memo = str;
		}
		public string GetMemo()
		{
			return(this.memo);
		}

		public int GetLength()
		{
			if (treeList != null)
				return(treeList.Length);
			else
				return(0);
		}
	
		/// <summary>
		/// Returns either a BoardInterfaceObject or a nested BoardInterfaceTree in insertion order,
		/// so callers must test the type. An index out of range throws.
		/// </summary>
		public object GetItem(int i)
		{
			if (treeList != null)
				return(treeList[i]);
			return null;
		}
	
		public void SetNodeId(string str)
		{
			this.nodeId = str;
		}
		public string GetNodeId()
		{
			return nodeId;
		}
		/// <summary>
		/// Parses only while no node id is set; an unknown name makes Enum.Parse throw
		/// ArgumentException.
		/// </summary>
		public void SetCluster(string str)
		{
			if (this.nodeId == null)
			{
				this.cluster = (GrantedProperties.tCluster)System.Enum.Parse(typeof(GrantedProperties.tCluster), str);
			}
		}
		public GrantedProperties.tCluster GetCluster()
		{
			return this.cluster;
		}

		public void AddLeaf(BoardInterfaceObject bpLeaf)
		{
		    ArrayList	als;
		    
		    
		    if (treeList == null)
		    {
		        treeList = new object[] { bpLeaf };
				plainList = new BoardInterfaceObject[] { bpLeaf };
		    	// string.Compare is culture-sensitive, so plainList order follows the current
		    	// culture.
		    	System.Array.Sort(plainList, delegate(BoardInterfaceObject p1, BoardInterfaceObject p2) { return string.Compare(p1.alias, p2.alias);});
		    	this.interfaceDictionary = new Dictionary<string, BoardInterfaceObject>(1);
		        interfaceDictionary.Add(bpLeaf.alias, bpLeaf);	// Dictionary with alias vs bp
		    }
		    else
		    {
		        als = new ArrayList(treeList);
		        als.Add(bpLeaf);
		        treeList = new object[als.Count];
		        als.CopyTo(treeList);
				als = new ArrayList(plainList);
				als.Add(bpLeaf);
				plainList = new BoardInterfaceObject[als.Count];
				als.CopyTo(plainList);
				System.Array.Sort(plainList, delegate(BoardInterfaceObject p1, BoardInterfaceObject p2) { return string.Compare(p1.alias, p2.alias);});
				// Dictionary.Add runs last, so a duplicate alias throws ArgumentException after
				// the leaf is already in both arrays.
				interfaceDictionary.Add(bpLeaf.alias, bpLeaf);	// Dictionary with alias vs bp
		    }
		}

		public void AddNode(BoardInterfaceTree biNode)
		{
		    ArrayList	als;
		    
		    if (treeList == null)
		    {
		        treeList = new object[] { biNode };
				// A tree started by a node gets empty leaf containers, so a later AddLeaf takes
				// the else path.
				plainList = new BoardInterfaceObject[0];
		    	this.interfaceDictionary = new Dictionary<string, BoardInterfaceObject>();
		    }
		    else
		    {
		        als = new ArrayList(treeList);
		        als.Add(biNode);
		        treeList = new object[als.Count];
		        als.CopyTo(treeList);
			}
		}

		public BoardInterfaceObject GetInterface(string str)
		{
			BoardInterfaceObject bp = null;
			
			interfaceDictionary.TryGetValue(str, out bp);
			return(bp);
		}
		
		/// <summary>
		/// Indexes the alias-sorted leaves, not treeList; an index past the end gives null and a
		/// negative one throws.
		/// </summary>
		public BoardInterfaceObject GetInterface(int i)
		{
			if (plainList.Length > i)
				return plainList[i];
			else
				return null;
		}
		
		public BoardInterfaceObject[] GetInterfaceList()
		{
			return (plainList);
		}
	}
}
