/// <summary>
/// A trade good. The attribute is not inherited, so every product carries its own.
/// </summary>
[System.Serializable]
public class Product {}

[System.Serializable]
public class NeptunesSweat : Product {}

[System.Serializable]
public class Droid : Product {}

[System.Serializable]
public class Rake : Product {}

[System.Serializable]
public class Kitten : Product {}

[System.Serializable]
public class Poncho : Product {}

[System.Serializable]
public class OldSpice : Product {}
