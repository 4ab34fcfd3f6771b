/*
 * JungleTrader lists Kitten as generated, Droid and Rake as excluded, and Poncho as needed; each
 * read builds a new list.
 */
using System.Collections.Generic;

public class JungleTrader : Trader
{
	public override List<Product> GeneratedProducts {
		get {
			return new List<Product> {
				new Kitten ()
			};
		}
	}
	public override List<Product> ExcludedProducts {
		get {
			return new List<Product> {
				new Droid (),
				new Rake ()
			};
		}
	}
	public override List<Product> NeededProducts {
		get {
			return new List<Product> {
				new Poncho ()
			};
		}
	}
}
