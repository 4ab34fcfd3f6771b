/*
 * DinosaurTrader lists Rake as generated, Droid and Poncho as excluded, and Kitten as needed; each
 * read builds a new list.
 */
using System.Collections.Generic;

public class DinosaurTrader : Trader
{
	public override List<Product> GeneratedProducts {
		get {
			return new List<Product> {
				new Rake ()
			};
		}
	}
	public override List<Product> ExcludedProducts {
		get {
			return new List<Product> {
				new Droid (),
				new Poncho ()
			};
		}
	}
	public override List<Product> NeededProducts {
		get {
			return new List<Product> {
				new Kitten ()
			};
		}
	}
}
