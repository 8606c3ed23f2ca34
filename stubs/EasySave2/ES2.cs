// Replacement for Easy Save 2: tagged values in files ("file?tag=name"), relative paths under persistentDataPath.
// Format of its own: a count of entries, then per entry the tag and the bytes its ES2Type wrote.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class ES2
{
    public static bool initialised;

    static void Split(string identifier, out string path, out string tag)
    {
        int q = identifier.IndexOf("?tag=", StringComparison.Ordinal);
        string file = q < 0 ? identifier : identifier.Substring(0, q);
        tag = q < 0 ? "" : identifier.Substring(q + 5);
        path = Path.IsPathRooted(file) ? file : Path.Combine(Application.persistentDataPath, file);
    }

    static Dictionary<string, byte[]> ReadFile(string path)
    {
        var entries = new Dictionary<string, byte[]>();
        if (!File.Exists(path)) return entries;
        using (var r = new BinaryReader(File.OpenRead(path)))
        {
            int count = r.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                string tag = r.ReadString();
                entries[tag] = r.ReadBytes(r.ReadInt32());
            }
        }
        return entries;
    }

    static ES2Type TypeFor(Type type)
    {
        if (!initialised) throw new InvalidOperationException("ES2 is not initialised: ES2Init has not run");
        if (ES2TypeManager.types.TryGetValue(type, out ES2Type t)) return t;
        throw new NotSupportedException("ES2 has no type for " + type.Name);
    }

    public static void Save<T>(T data, string identifier)
    {
        Split(identifier, out string path, out string tag);
        var entries = ReadFile(path);
        var stream = new MemoryStream();
        var writer = new ES2Writer(new BinaryWriter(stream));
        if (typeof(T).IsArray) writer.WriteArray((Array)(object)data, TypeFor(typeof(T).GetElementType()));
        else TypeFor(typeof(T)).Write(data, writer);
        entries[tag] = stream.ToArray();
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
        using (var w = new BinaryWriter(File.Create(path)))
        {
            w.Write(entries.Count);
            foreach (var e in entries) { w.Write(e.Key); w.Write(e.Value.Length); w.Write(e.Value); }
        }
    }

    static ES2Reader Open(string identifier)
    {
        Split(identifier, out string path, out string tag);
        if (!ReadFile(path).TryGetValue(tag, out byte[] bytes))
            throw new IOException("ES2: no tag '" + tag + "' in " + path);
        return new ES2Reader(new BinaryReader(new MemoryStream(bytes)));
    }

    public static T Load<T>(string identifier) { return (T)TypeFor(typeof(T)).Read(Open(identifier)); }
    public static T[] LoadArray<T>(string identifier) { return Open(identifier).ReadArray<T>(TypeFor(typeof(T))); }

    public static bool Exists(string identifier)
    {
        Split(identifier, out string path, out string tag);
        return File.Exists(path) && (tag == "" || ReadFile(path).ContainsKey(tag));
    }

    /// <summary>
    /// A single tag cannot be deleted here and throws, unlike Easy Save 2, which removes just that
    /// tag and keeps the rest of the file.
    /// </summary>
    public static void Delete(string identifier)
    {
        Split(identifier, out string path, out string tag);
        if (tag == "") { File.Delete(path); return; }
        throw new NotSupportedException("ES2.Delete of a single tag is not part of this replacement");
    }
}

public static class ES2TypeManager
{
    public static Dictionary<Type, ES2Type> types = new Dictionary<Type, ES2Type>();
}

public abstract class ES2Type
{
    public Type type;
    public byte key;
    protected ES2Type(Type type) { this.type = type; }
    public virtual void Write(object data, ES2Writer writer) { throw new NotSupportedException("ES2 replacement does not save " + type.Name); }
    public virtual object Read(ES2Reader reader) { throw new NotSupportedException("ES2 replacement does not load " + type.Name); }
}

public class ES2Writer
{
    internal readonly BinaryWriter stream;
    internal ES2Writer(BinaryWriter stream) { this.stream = stream; }
    public void Write(byte value) { stream.Write(value); }
    public void Write(int value) { stream.Write(value); }
    public void Write(string value) { stream.Write(value); }
    public void Write(float[] values) { WriteArray(values, ES2TypeManager.types[typeof(float)]); }
    internal void WriteArray(Array values, ES2Type element)
    {
        stream.Write(values.Length);
        foreach (var v in values) element.Write(v, this);
    }
}

public class ES2Reader
{
    internal readonly BinaryReader stream;
    internal ES2Reader(BinaryReader stream) { this.stream = stream; }
    public byte Read_byte() { return stream.ReadByte(); }
    public int Read_int() { return stream.ReadInt32(); }
    public string Read_string() { return stream.ReadString(); }
    public T[] ReadArray<T>(ES2Type type)
    {
        var values = new T[stream.ReadInt32()];
        for (int i = 0; i < values.Length; i++) values[i] = (T)type.Read(this);
        return values;
    }
}
