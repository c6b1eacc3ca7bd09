/*
 * Represents named code blocks as a tree, where each node records its file name and a start and
 * end line and holds child nodes in a collection. TjsClassNode adds a superclass name, which
 * changes its display text. ToString gives the node's display label, and getDebugInfo gives all
 * four fields.
 */
using System.ComponentModel; 
using System.Xml.Serialization;

using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;

namespace KKDE.Editor.TJS
{
	/// <summary>
	/// 関数などの階層構造を保持するクラスです。
	/// </summary>
	public class TjsNode {
			private int startLine;
			private int endLine;
			private string fileName;
			private string name;

			/// <summary>
			/// Starts as an empty collection, so a new node has no children until some are added or
			/// the collection is replaced through Nodes.
			/// </summary>
			private TjsNodeCollection nodes = new TjsNodeCollection();
			
			public string Name{
					get{ return name; }
					set{ name = value; }
			}
			public string FileName{
					get{ return fileName; }
					set{ fileName = value; }
			}
			public int StartLine{
					get{ return startLine; }
					set{ startLine = value; }
			}
			public int EndLine{
					get{ return endLine; }
					set{ endLine = value; }
			}
			public TjsNodeCollection Nodes{
					get{ return nodes; }
					set{ nodes = value; }
			}
			/// <summary>
			/// Reads and writes go through the Nodes property, so node[0] is the first child of
			/// whatever collection is currently assigned.
			/// </summary>
			public TjsNode this[int index]{
					get{ return Nodes[index]; }
					set{ Nodes[index] = value; }				
			}

		public TjsNode(string name, string fileName, int startLine, int endLine){
			this.fileName = fileName;
			this.startLine = startLine;
			this.endLine = endLine;
			this.name = name;
		}
		public TjsNode(string name, string fileName,  int line){
			this.fileName = fileName;
			this.startLine = line;
			this.endLine = line;
			this.name = name;
		}
			public override string ToString(){
				return string.Format("block {0}", name);
			}
			public string getDebugInfo(){
				return string.Format("name={0}, fileName={1}, startLine={2}, endLine={3}", name, fileName, startLine, endLine);
			}


	}

	/// <summary>
	/// TJS2 のClass定義を保持します
	/// スーパークラスを記憶するプロパティを持ちます。
	/// </summary>
	public class TjsClassNode : TjsNode {
			private string superClassName;


			public string SuperClassName{
					get{ return superClassName; }
					set{ superClassName = value; }
			}

		public TjsClassNode(string name, string fileName, int startLine, int endLine) : base(name, fileName, startLine, endLine){
			// The empty default makes ToString use the plain "class Name" form.
			superClassName = "";
			}
			
		public TjsClassNode(string name, string fileName, int line) : base(name, fileName, line){
			superClassName = "";
			}

		public TjsClassNode(string name, string fileName, int startLine, int endLine, string superClassName) : base(name, fileName, startLine, endLine){
			this.superClassName = superClassName;
			}
		public TjsClassNode(string name, string fileName, int line, string superClassName) : base(name, fileName, line){
			this.superClassName = superClassName;
			}

			public override string ToString()
			{
				// With name "Foo" and superclass "Bar", the text is "class Foo extends Bar". With
				// an empty superclass, it is "class Foo".
				if(superClassName == string.Empty){
					return string.Format("class {0}", Name);
				}
				return string.Format("class {0} extends {1}", Name, SuperClassName);
			}

	}

}
