/*
 * Defines the root save object and its smaller parts: the galaxy, the player ship, the debt and
 * the incident flags. Each class writes its fields under named keys in GetObjectData and reads
 * them back in a protected constructor that the binary formatter calls. GameState nests the other
 * states, so saving it writes the whole tree. Loading tolerates a missing incident entry.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;

[Serializable]
public class GameState : ISerializable {

    public GalaxyState galaxy;
    public IncidentState incident;
    public PlayerShipState playerShip;
    public SpaceDebtState spaceDebt;
    /// <summary>
    /// Not written by GetObjectData, so a loaded object gets the initializer's true. The loader
    /// sets it to false afterwards.
    /// </summary>
    public bool _isNew = true;

    public bool isNew { get { return _isNew; } set { _isNew = value; } }

    public GameState() {}

    /// <summary>
    /// galaxy, playerShip and spaceDebt use GetValue, which throws if the key is absent. Only
    /// incident gets the tolerant lookup below.
    /// </summary>
    protected GameState (SerializationInfo info, StreamingContext context) {
        galaxy = info.GetValue ("galaxy", typeof(GalaxyState)) as GalaxyState;
        playerShip = info.GetValue("playerShip", typeof(PlayerShipState)) as PlayerShipState;
        spaceDebt = info.GetValue("spaceDebt", typeof(SpaceDebtState)) as SpaceDebtState;
        // Saves written before the incident was saved have none.
        foreach (SerializationEntry entry in info)
            if (entry.Name == "incident") incident = entry.Value as IncidentState;
    }

    public void GetObjectData (SerializationInfo info, StreamingContext context) {
        info.AddValue ("galaxy", galaxy, typeof(GalaxyState));
        info.AddValue ("playerShip", playerShip, typeof(PlayerShipState));
        info.AddValue ("spaceDebt", spaceDebt, typeof(SpaceDebtState));
        // Passing typeof(IncidentState) lets a null incident be written under the key, so it is
        // read back as null.
        info.AddValue ("incident", incident, typeof(IncidentState));
    }
}

[Serializable]
public class SpaceDebtState : ISerializable {
    public float debtTimer;
    /// <summary>
    /// A new game starts with 2000 owed, unless something assigns debt later.
    /// </summary>
    public int debt = 2000;

    public SpaceDebtState() {
    }

    protected SpaceDebtState (SerializationInfo info, StreamingContext context) {
        // Loading overwrites the initializer's 2000 with the saved amount.
        debt = (int)info.GetValue("debt", typeof(int));
        debtTimer = (float)info.GetValue("debtTimer", typeof(float));
    }
    
    public void GetObjectData (SerializationInfo info, StreamingContext context) {
        info.AddValue ("debt", debt, typeof(int));
        info.AddValue ("debtTimer", debtTimer, typeof(float));
    }
}

[Serializable]
public class PlayerShipState : ISerializable {
    public float fuel;
    public int previousPlanetIndex;
    public int previousSolarIndex;
    public Inventory inventory;

    public PlayerShipState() {
    }

    protected PlayerShipState (SerializationInfo info, StreamingContext context) {
        fuel = (float)info.GetValue("fuel", typeof(float));
        previousPlanetIndex = (int)info.GetValue("previousPlanetIndex", typeof(int));
        previousSolarIndex = (int)info.GetValue("previousSolarIndex", typeof(int));
        // The cast throws if the stored inventory entry is missing or holds another type.
        inventory = (Inventory)info.GetValue("inventory", typeof(Inventory));
    }

    public void GetObjectData (SerializationInfo info, StreamingContext context) {
        info.AddValue ("fuel", fuel, typeof(float));
        info.AddValue ("previousPlanetIndex", previousPlanetIndex, typeof(int));
        info.AddValue ("previousSolarIndex", previousSolarIndex, typeof(int));
        info.AddValue ("inventory", inventory, typeof(Inventory));
    }
}

[Serializable]
public class IncidentState : ISerializable {
    public bool deathStarGenerated = false;

    public IncidentState() {}

    protected IncidentState (SerializationInfo info, StreamingContext context) {
        // GetBoolean throws if the key is missing, so every saved IncidentState must include
        // deathStarGenerated.
        deathStarGenerated = info.GetBoolean("deathStarGenerated");
    }

    public void GetObjectData (SerializationInfo info, StreamingContext content) {
        info.AddValue ("deathStarGenerated", deathStarGenerated);
    }

}
