/*
 * JunkTrader lists Droid as generated, NeptunesSweat as excluded, and Rake as needed; each read
 * builds a new list.
 */
using System.Collections.Generic;

public class JunkTrader : Trader
{
	public override List<Product> GeneratedProducts {
		get {
			return new List<Product> {
				new Droid ()
			};
		}
	}
	public override List<Product> ExcludedProducts {
		get {
			return new List<Product> {
				new NeptunesSweat ()
			};
		}
	}
	public override List<Product> NeededProducts {
		get {
			return new List<Product> {
				new Rake ()
			};
		}
	}
}
