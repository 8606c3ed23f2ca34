/*
 * Saves and restores an AudioClip through Easy Save 2. Write stores a field count, then the clip's
 * name, sample count, channels, frequency and all its interleaved samples. Read reads that count
 * and takes the fields back in the same order. It builds the clip only on reaching the fifth
 * field, so a count below five returns null.
 */
using UnityEngine;
using System.ComponentModel;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ES2_AudioClip : ES2Type
{
	public ES2_AudioClip() : base(typeof(AudioClip)) { key = 25; } 

	public override void Write(object data, ES2Writer writer)
	{
		var c = (AudioClip)data;

		writer.Write((byte)5);

		// The buffer needs one float per sample per channel, e.g. 1000 samples in stereo gives
		// 2000 floats.
		float[] samples = new float[c.samples * c.channels];
		c.GetData(samples, 0);
	
		writer.Write(c.name);
		writer.Write(c.samples);
		writer.Write(c.channels);
		writer.Write(c.frequency);
		writer.Write(samples);
	}

	public override object Read(ES2Reader reader)
	{
		AudioClip c = null;

		string name = string.Empty;
		int samples = 0;
		int channels = 0;
		int frequency = 0;

		int count = reader.Read_byte();
		for(int i = 0; i < count; i++)
		{
			switch(i)
			{
				case 0:
					name = reader.Read_string();
					break;
				case 1:
					samples = reader.Read_int();
					break;
				case 2:
					channels = reader.Read_int();
					break;
				case 3:
					frequency = reader.Read_int();
					break;
				case 4:
					c = AudioClip.Create(name, samples, channels, frequency, false, false);
					c.SetData(reader.ReadArray<float>(new ES2_float()), 0);
					break;
				default:
					return c;
			}
		}

		return c;
	}
}
