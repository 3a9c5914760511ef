// Stand-in for UnityEngine.Serialization.FormerlySerializedAs: the old name that saved scene data still loads into a renamed field.
using System;
namespace UnityEngine.Serialization;

/// <summary>
/// The old name is ignored; Unity uses it to load saved data.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
