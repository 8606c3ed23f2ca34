// Replacement for Easy Save 2's type handlers that ES2Init registers: the values the game saves are written
// and read for real; the others are named only and refuse to save.
using System;
using UnityEngine;

public sealed class ES2_bool : ES2Type
{
    public ES2_bool() : base(typeof(bool)) { }
    public override void Write(object data, ES2Writer writer) { writer.stream.Write((bool)data); }
    public override object Read(ES2Reader reader) { return reader.stream.ReadBoolean(); }
}
public sealed class ES2_int : ES2Type
{
    public ES2_int() : base(typeof(int)) { }
    public override void Write(object data, ES2Writer writer) { writer.stream.Write((int)data); }
    public override object Read(ES2Reader reader) { return reader.stream.ReadInt32(); }
}
public sealed class ES2_float : ES2Type
{
    public ES2_float() : base(typeof(float)) { }
    public override void Write(object data, ES2Writer writer) { writer.stream.Write((float)data); }
    public override object Read(ES2Reader reader) { return reader.stream.ReadSingle(); }
}
public sealed class ES2_string : ES2Type
{
    public ES2_string() : base(typeof(string)) { }
    public override void Write(object data, ES2Writer writer) { writer.stream.Write((string)data); }
    public override object Read(ES2Reader reader) { return reader.stream.ReadString(); }
}
public sealed class ES2_Color : ES2Type
{
    public ES2_Color() : base(typeof(Color)) { }
    public override void Write(object data, ES2Writer writer)
    {
        var c = (Color)data;
        writer.stream.Write(c.r); writer.stream.Write(c.g); writer.stream.Write(c.b); writer.stream.Write(c.a);
    }
    public override object Read(ES2Reader reader)
    {
        var s = reader.stream;
        return new Color(s.ReadSingle(), s.ReadSingle(), s.ReadSingle(), s.ReadSingle());
    }
}

/// <summary>
/// Each handler from here on sets only its type, so any save or load of it reaches the base methods
/// and throws NotSupportedException. Easy Save 2's own handlers for these types save and load them.
/// </summary>
public sealed class ES2_Vector2 : ES2Type { public ES2_Vector2() : base(typeof(Vector2)) { } }
public sealed class ES2_Vector3 : ES2Type { public ES2_Vector3() : base(typeof(Vector3)) { } }
public sealed class ES2_Vector4 : ES2Type { public ES2_Vector4() : base(typeof(Vector4)) { } }
public sealed class ES2_Texture2D : ES2Type { public ES2_Texture2D() : base(typeof(Texture2D)) { } }
public sealed class ES2_Quaternion : ES2Type { public ES2_Quaternion() : base(typeof(Quaternion)) { } }
public sealed class ES2_Mesh : ES2Type { public ES2_Mesh() : base(typeof(Mesh)) { } }
public sealed class ES2_Color32 : ES2Type { public ES2_Color32() : base(typeof(Color32)) { } }
public sealed class ES2_Material : ES2Type { public ES2_Material() : base(typeof(Material)) { } }
public sealed class ES2_Rect : ES2Type { public ES2_Rect() : base(typeof(Rect)) { } }
public sealed class ES2_Bounds : ES2Type { public ES2_Bounds() : base(typeof(Bounds)) { } }
public sealed class ES2_Transform : ES2Type { public ES2_Transform() : base(typeof(Transform)) { } }
public sealed class ES2_BoxCollider : ES2Type { public ES2_BoxCollider() : base(typeof(BoxCollider)) { } }
public sealed class ES2_CapsuleCollider : ES2Type { public ES2_CapsuleCollider() : base(typeof(CapsuleCollider)) { } }
public sealed class ES2_SphereCollider : ES2Type { public ES2_SphereCollider() : base(typeof(SphereCollider)) { } }
public sealed class ES2_MeshCollider : ES2Type { public ES2_MeshCollider() : base(typeof(MeshCollider)) { } }
public sealed class ES2_byte : ES2Type { public ES2_byte() : base(typeof(byte)) { } }
public sealed class ES2_char : ES2Type { public ES2_char() : base(typeof(char)) { } }
public sealed class ES2_decimal : ES2Type { public ES2_decimal() : base(typeof(decimal)) { } }
public sealed class ES2_double : ES2Type { public ES2_double() : base(typeof(double)) { } }
public sealed class ES2_long : ES2Type { public ES2_long() : base(typeof(long)) { } }
public sealed class ES2_short : ES2Type { public ES2_short() : base(typeof(short)) { } }
public sealed class ES2_uint : ES2Type { public ES2_uint() : base(typeof(uint)) { } }
public sealed class ES2_ulong : ES2Type { public ES2_ulong() : base(typeof(ulong)) { } }
public sealed class ES2_ushort : ES2Type { public ES2_ushort() : base(typeof(ushort)) { } }
public sealed class ES2_sbyte : ES2Type { public ES2_sbyte() : base(typeof(sbyte)) { } }
public sealed class ES2_Enum : ES2Type { public ES2_Enum() : base(typeof(Enum)) { } }
public sealed class ES2_Matrix4x4 : ES2Type { public ES2_Matrix4x4() : base(typeof(Matrix4x4)) { } }
public sealed class ES2_BoneWeight : ES2Type { public ES2_BoneWeight() : base(typeof(BoneWeight)) { } }
public sealed class ES2_GradientAlphaKey : ES2Type { public ES2_GradientAlphaKey() : base(typeof(GradientAlphaKey)) { } }
public sealed class ES2_GradientColorKey : ES2Type { public ES2_GradientColorKey() : base(typeof(GradientColorKey)) { } }
public sealed class ES2_Gradient : ES2Type { public ES2_Gradient() : base(typeof(Gradient)) { } }
public sealed class ES2_Sprite : ES2Type { public ES2_Sprite() : base(typeof(Sprite)) { } }
