/*
 * PrismTrader lists OldSpice as generated, Droid as excluded, and NeptunesSweat as needed; each
 * read builds a new list.
 */
using System.Collections.Generic;

public class PrismTrader : Trader
{
	public override List<Product> GeneratedProducts {
		get {
			return new List<Product> {
				new OldSpice ()
			};
		}
	}
	public override List<Product> ExcludedProducts {
		get {
			return new List<Product> {
				new Droid ()
			};
		}
	}
	public override List<Product> NeededProducts {
		get {
			return new List<Product> {
				new NeptunesSweat ()
			};
		}
	}
}
