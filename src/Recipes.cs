/*
 * Two sword recipes share one shape: two A ingredients stacked over one B, allowed in the left,
 * middle or right column of the 3x3 grid. They differ only in the id returned by A and the sword
 * produced.
 */
using Torlelix;

public class Sword_Stone_Recipe : Recipe {
	public override int A { get { return 4; } }
	public override int B { get { return 67005; } }
	/// <summary>
	/// Each read of this property builds a new Pattern and list.
	/// </summary>
	public override Pattern pattern3x3 {
		get{
			return new Pattern {
				patterns = new System.Collections.Generic.List<int[]> {
					new int[] { _,A,_,	_,A,_,	_,B,_ },
					new int[] { A,_,_,	A,_,_,	B,_,_ },
					new int[] { _,_,A,	_,_,A,	_,_,B }
				}
			};
		}
	}
	public override ItemBase output { get { return new Sword_Stone(); } }
}
public class Sword_Wood_Recipe : Recipe {
	public override int A { get { return 15; } }
	public override int B { get { return 67005; } }
	public override Pattern pattern3x3 {
		get{
			return new Pattern {
				patterns = new System.Collections.Generic.List<int[]> {
					new int[] { _,A,_,	_,A,_,	_,B,_ },
					new int[] { A,_,_,	A,_,_,	B,_,_ },
					new int[] { _,_,A,	_,_,A,	_,_,B }
				}
			};
		}
	}
	public override ItemBase output { get { return new Sword_Wood(); } }
}
