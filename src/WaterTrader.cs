/*
 * A Trader that generates NeptunesSweat, excludes Droid, Rake, Kitten and Poncho, and needs
 * OldSpice. Every property read builds a new list.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaterTrader : Trader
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
				new Droid(),
				new Rake(),
				new Kitten (),
				new Poncho ()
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
