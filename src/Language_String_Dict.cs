using System;
using RotaryHeart.Lib.SerializableDictionary;

/// <summary>
/// A concrete non-generic subclass lets Unity serialize a per-language text.
/// </summary>
[Serializable]
public class Language_String_Dict : SerializableDictionaryBase<Strings.Language, string>
{
}
