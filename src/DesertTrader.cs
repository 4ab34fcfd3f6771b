/*
 * DesertTrader lists Poncho as generated, Kitten and OldSpice as excluded, and NeptunesSweat as
 * needed; each read builds a new list.
 */
using System.Collections.Generic;

public class DesertTrader : Trader
{
	public override List<Product> GeneratedProducts {
		get {
			return new List<Product> {
				new Poncho ()
			};
		}
	}
	public override List<Product> ExcludedProducts {
		get {
			return new List<Product> {
				new Kitten (),
				new OldSpice ()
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
