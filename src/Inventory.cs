using System.Collections.Generic;

/// <summary>
/// Funds and stock of a trader; saved with the planets and the ship.
/// </summary>
[System.Serializable]
public class Inventory {
	public int Funds = 1000;
	public List<Product> Stock = new List<Product> ();
}
