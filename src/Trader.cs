using System.Collections.Generic;

/// <summary>
/// Holds an inventory; each kind of trader names what it generates, excludes and needs.
/// </summary>
public class Trader {

	public Inventory Inventory = new Inventory ();

	public virtual List<Product> GeneratedProducts {
		get { return new List<Product> (); }
	}
	public virtual List<Product> ExcludedProducts {
		get { return new List<Product> (); }
	}
	public virtual List<Product> NeededProducts {
		get { return new List<Product> (); }
	}
}
