/*
 * DeathStarTrader lists Droid as generated, Kitten, Poncho and Rake as excluded, and OldSpice as
 * needed; each read builds a new list.
 */
using System.Collections.Generic;

public class DeathStarTrader : Trader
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
				new Kitten (),
				new Poncho (),
				new Rake ()
			};
		}
	}
	public override List<Product> NeededProducts {
		get {
			return new List<Product> {
				new OldSpice ()
			};
		}
	}
}
