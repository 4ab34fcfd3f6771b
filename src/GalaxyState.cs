/*
 * Holds the saved shape of a galaxy as three nested levels: the galaxy holds a list of solar
 * systems, and each solar system holds a list of planets. Each level implements ISerializable,
 * with a deserializing constructor and a GetObjectData method that use the same string keys. The
 * binary formatter calls GetObjectData when saving and the protected constructor when loading.
 * Nested lists and inventories are passed through as whole objects, so each element is written and
 * read by its own class's pair of methods.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class GalaxyState : ISerializable {
    public List<SolarSystemState> solarSystems = new List<SolarSystemState>();
    /// <summary>
    /// Not written as one value; it is split into three float entries, lastPosX, lastPosY and
    /// lastPosZ.
    /// </summary>
    public Vector3 lastPosition;
    public string universeBackground;
    /// <summary>
    /// Starts as an empty string rather than null, so a fresh galaxy writes an empty core type.
    /// </summary>
    public string galaxyCoreType = string.Empty; 

    public GalaxyState() {
        

    }

    /// <summary>
    /// Every key read here must have been written by GetObjectData, because GetValue throws when a
    /// key is missing. Renaming a key on one side breaks loading of existing saves.
    /// </summary>
    protected GalaxyState(SerializationInfo info, StreamingContext context) {
        // The as cast leaves solarSystems null if the stored value is not a
        // List<SolarSystemState>.
        solarSystems = info.GetValue("solarSystems", typeof(List<SolarSystemState>)) as List<SolarSystemState>;
        float posX = (float)info.GetValue("lastPosX", typeof(float));
        float posY = (float)info.GetValue("lastPosY", typeof(float));
        float posZ = (float)info.GetValue("lastPosZ", typeof(float));
        // Rebuilds the position from the three floats that GetObjectData wrote separately.
        lastPosition = new Vector3(posX, posY, posZ);
        galaxyCoreType = info.GetValue("galaxyCoreType", typeof(string)) as string;
        universeBackground = info.GetValue("universeBackground", typeof(string)) as string;
    }

    public void GetObjectData (SerializationInfo info, StreamingContext context) {
        info.AddValue("solarSystems", solarSystems, typeof(List<SolarSystemState>));
        info.AddValue("lastPosX", lastPosition.x, typeof(float));
        info.AddValue("lastPosY", lastPosition.y, typeof(float));
        info.AddValue("lastPosZ", lastPosition.z, typeof(float));
        info.AddValue("galaxyCoreType", galaxyCoreType, typeof(string));
        info.AddValue("universeBackground", universeBackground, typeof(string));
    }
}

[Serializable]
public class SolarSystemState : ISerializable {
    public string name;
    public float rotation;
    public float rotationSpeed;
    public int solarIndex;
    public List<PlanetState> planets;
    /// <summary>
    /// Stored separately from planets, so nothing here keeps it equal to planets.Count.
    /// </summary>
    public int numOfPlanets;
    public float distanceFromGalaxy;
    public float starSize;
    
    public SolarSystemState() {}

    /// <summary>
    /// Reads solarIndex and numOfPlanets back with GetInt16, although GetObjectData writes them as
    /// int.
    /// </summary>
    protected SolarSystemState(SerializationInfo info, StreamingContext context) {
        name = info.GetString("name");
        rotation = (float)info.GetValue("rotation", typeof(float));
        rotationSpeed = (float)info.GetValue("rotationSpeed", typeof(float));
        solarIndex = info.GetInt16("solarIndex");
        planets = info.GetValue("planets", typeof(List<PlanetState>)) as List<PlanetState>;
        numOfPlanets = info.GetInt16("numOfPlanets");
        distanceFromGalaxy = (float)info.GetValue("distanceFromGalaxy", typeof(float));
        starSize = (float)info.GetValue("starSize", typeof(float));
    }

    public void GetObjectData (SerializationInfo info, StreamingContext context) {
        info.AddValue("name", name, typeof(string));
        info.AddValue("rotation", rotation, typeof(float));
        info.AddValue("rotationSpeed", rotationSpeed);
        info.AddValue("solarIndex", solarIndex);
        info.AddValue("planets", planets);
        info.AddValue("numOfPlanets", numOfPlanets);
        info.AddValue("distanceFromGalaxy", distanceFromGalaxy);
        info.AddValue("starSize", starSize);
    }
}

[Serializable]
public class PlanetState : ISerializable {
    public string name;
    public int type;
    public float distanceFromSun;
    public float rotation;
    public float rotationSpeed;
    public float planetSize;
    public Inventory inventory;

    public PlanetState() {}

    /// <summary>
    /// type is written as an int and read back through GetInt16, the same way as the solar system's
    /// indices.
    /// </summary>
    protected PlanetState(SerializationInfo info, StreamingContext context) {
        name = info.GetString("name");
        type = info.GetInt16("type");
        distanceFromSun = (float)info.GetValue("distanceFromSun", typeof(float));
        rotation = (float)info.GetValue("rotation", typeof(float));
        rotationSpeed = (float)info.GetValue("rotationSpeed", typeof(float));
        planetSize = (float)info.GetValue("planetSize", typeof(float));
        // The inventory is rebuilt by Inventory's own serialization, and the cast throws if the
        // stored value is not an Inventory.
        inventory = (Inventory)info.GetValue("inventory", typeof(Inventory));
    }

    public void GetObjectData (SerializationInfo info, StreamingContext context) {
        info.AddValue("name", name);
        info.AddValue("type", type);
        info.AddValue("distanceFromSun", distanceFromSun);
        info.AddValue("rotation", rotation);
        info.AddValue("rotationSpeed", rotationSpeed);
        info.AddValue("planetSize", planetSize);
        info.AddValue("inventory", inventory);
    }
}
