// Stand-in for Unity Serializer's attributes (the library is not available here): which fields a save file keeps.
using System;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Property)]
public sealed class DoNotSerialize : Attribute { }

[AttributeUsage(AttributeTargets.Class)]
public sealed class DoNotSerializePublic : Attribute { }

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public sealed class SerializeThis : Attribute { }

[AttributeUsage(AttributeTargets.Class)]
public sealed class SerializeAll : Attribute { }
