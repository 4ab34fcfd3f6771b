/*
 * IceTrader lists NeptunesSweat as generated, Rake and OldSpice as excluded, and Poncho as needed;
 * each read builds a new list.
 */
using System.Collections.Generic;

public class IceTrader : Trader
{
	public override List<Product> GeneratedProducts {
		get {
			return new List<Product> {
				new NeptunesSweat ()
			};
		}
	}
	public override List<Product> ExcludedProducts {
		get {
			return new List<Product> {
				new Rake (),
				new OldSpice ()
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
