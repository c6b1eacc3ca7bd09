/*
 * A typed list of child TjsNode objects built on CollectionBase; Add returns the new item's index,
 * and the indexer casts back to TjsNode.
 */
using System.Collections;

namespace KKDE.Editor.TJS
{
	/// <summary>
	/// TjsNode の子ノードのコレクション
	/// </summary>
	public class TjsNodeCollection : CollectionBase
	{
		public TjsNode this[int index]
		{
			get { return (TjsNode)List[index]; }
			set { List[index] = value; }
		}

		public int Add(TjsNode node)
		{
			return List.Add(node);
		}
	}
}
