// Writes the two character databases that ResourceData reads, from the text source
// data/characters.txt, with the program's own DictionaryFile writer, into the data folder
// (DictionaryFile.DataFolder) of a program folder: DataBuilder <source text> <program folder>. The list of
// related forms beside the source text (clusters.txt) is copied there as the finder's cluster file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

static class DataBuilder
{
	/// <summary>
	/// One parsed source line. It holds the code point, a flag later stored as a single byte, the
	/// record written to the character database, and the components in source order with repeats
	/// kept, since WriteComponents counts repeats.
	/// </summary>
	sealed class Character
	{
		public int Code;
		public int Flag;
		public BlockFilter Record = new BlockFilter();
		public List<int> Parts = new List<int>();
	}

	/// <summary>
	/// Traditional forms, simplified forms and semantic variants, in GlyphMetrics' order.
	/// </summary>
	static readonly Dictionary<int, List<int>>[] relations = { new Dictionary<int, List<int>>(), new Dictionary<int, List<int>>(), new Dictionary<int, List<int>>() };

	/// <summary>
	/// Read also fills the shared relations as it parses, so it must run before WriteCharacters
	/// writes them out. The folder of args[0] must also hold clusters.txt.
	/// </summary>
	static int Main(string[] args)
	{
		List<Character> characters = Read(args[0]);
		// Rebuilds the data folder's path relative to the base directory under the given program
		// folder, which requires DataFolder to begin with BaseDirectory.
		string folder = Path.Combine(args[1], DictionaryFile.DataFolder.Substring(DictionaryFile.BaseDirectory.Length));
		Directory.CreateDirectory(folder);
		WriteCharacters(Path.Combine(folder, StringResolver.ResolveString(1755056776) + StringResolver.ResolveString(1755056951)), characters);
		WriteComponents(Path.Combine(folder, StringResolver.ResolveString(1755056962) + StringResolver.ResolveString(1755056951)), characters);
		// The copy takes the name that follows the data folder in the primary path and overwrites
		// any earlier copy.
		File.Copy(Path.Combine(Path.GetDirectoryName(args[0]), "clusters.txt"), Path.Combine(folder, ResourceData.GetPrimaryPath().Substring(DictionaryFile.DataFolder.Length)), true);
		return 0;
	}

	/// <summary>
	/// Each line that is not empty and does not start with '#' is a character followed by
	/// name=value fields separated by spaces. An unknown name throws FormatException carrying the
	/// whole line.
	/// </summary>
	static List<Character> Read(string path)
	{
		var characters = new List<Character>();
		foreach (string line in File.ReadAllLines(path))
		{
			if (line.Length == 0 || line[0] == '#')
				continue;
			string[] fields = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// Reads only the first code point of the first field, taking a surrogate pair as one
			// character.
			var c = new Character { Code = char.ConvertToUtf32(fields[0], 0) };
			for (int i = 1; i < fields.Length; i++)
			{
				string name = fields[i].Substring(0, fields[i].IndexOf('='));
				string value = fields[i].Substring(name.Length + 1);
				switch (name)
				{
					case "strokes": c.Record.StrokeCount = byte.Parse(value); break;
					case "radical":
						// A value such as "30.5,9.2" yields two codes: the first becomes the main
						// analysis and the rest become Variants.
						GlyphCode[] analyses = Array.ConvertAll(value.Split(','), RadicalStroke);
						c.Record.Code = analyses[0];
						if (analyses.Length > 1)
							c.Record.Variants = analyses.Skip(1).ToArray();
						break;
					case "flag": c.Flag = int.Parse(value); break;
					case "py": c.Record.Readings = Syllables(new GlyphSetOne(), value); break;
					case "alt": c.Record.AltReadings = Syllables(new GlyphSetTwo(), value); break;
					case "trad":
						// Each listed form is stored as a traditional form of this character (kind
						// 0), and this character as a simplified form of that form (kind 1).
						foreach (int form in Codes(value))
						{
							Relate(0, c.Code, form);
							Relate(1, form, c.Code);
						}
						break;
					case "sem":
						// Semantic variants go both ways, so each pair is stored in both
						// directions under kind 2.
						foreach (int form in Codes(value))
						{
							Relate(2, c.Code, form);
							Relate(2, form, c.Code);
						}
						break;
					case "parts": c.Parts = Codes(value); break;
					default: throw new FormatException(line);
				}
			}
			characters.Add(c);
		}
		return characters;
	}

	/// <summary>
	/// The radical number in the high byte, the residual stroke count in the low one.
	/// </summary>
	static GlyphCode RadicalStroke(string analysis)
	{
		string[] numbers = analysis.Split('.');
		// For example, "214.3" gives 214 << 8 | 3 = 54787.
		return GlyphCode.FromValue(int.Parse(numbers[0]) << 8 | int.Parse(numbers[1]));
	}

	/// <summary>
	/// Creates a code's list on first use and skips a form already present, so repeated source
	/// fields add nothing and first-appearance order is kept.
	/// </summary>
	static void Relate(int kind, int code, int form)
	{
		List<int> forms;
		if (!relations[kind].TryGetValue(code, out forms))
			relations[kind].Add(code, forms = new List<int>());
		if (!forms.Contains(form))
			forms.Add(form);
	}

	static List<int> Codes(string text)
	{
		var codes = new List<int>();
		// Steps by code point, two UTF-16 units for a surrogate pair, so a character outside the
		// Basic Multilingual Plane counts once.
		for (int i = 0; i < text.Length; i += char.IsSurrogatePair(text, i) ? 2 : 1)
			codes.Add(char.ConvertToUtf32(text, i));
		return codes;
	}

	/// <summary>
	/// Each reading is body/tail/tone, as positions in the source's tables.
	/// </summary>
	static SyllableBase[] Syllables(CharacterSource source, string text)
	{
		string[] readings = text.Split(',');
		var syllables = new SyllableBase[readings.Length];
		for (int i = 0; i < readings.Length; i++)
		{
			string[] positions = readings[i].Split('/');
			// The tone fills the low 4 bits, the body starts at bit 4 and the tail at bit 10. For
			// example, "12/3/4" gives 4 | 12 << 4 | 3 << 10 = 3268.
			syllables[i] = source.GetSyllable(int.Parse(positions[2]) | int.Parse(positions[0]) << 4 | int.Parse(positions[1]) << 10);
		}
		return syllables;
	}

	static void WriteCharacters(string path, List<Character> characters)
	{
		using (DictionaryFile file = DictionaryFile.Create(path, new PackageInfo(StringResolver.ResolveString(1755056776), null, null, null)))
		{
			file.InitRecordIndex(BlockCatalog.GetRanges());
			int flagCount = 0;
			var tables = new SortedDictionary<int, List<int>>[CharacterInfo.GetTableCount()];
			for (int t = 0; t < tables.Length; t++)
				tables[t] = new SortedDictionary<int, List<int>>();
			foreach (Character c in characters)
			{
				file.SetRecord(c.Code, c.Record);
				// Sizes the flag array to one past the highest linear index among the source
				// characters.
				flagCount = Math.Max(flagCount, BlockCatalog.GetLinearIndex(c.Code) + 1);
				// The radical number (high byte) picks the table and the residual strokes (low
				// byte) pick the group. A code of 0xD603 therefore goes into tables[214] under key
				// 3, and the table count must exceed the largest radical number.
				Add(tables[c.Record.Code.ToValue() >> 8], c.Record.Code.ToValue() & 0xFF, c.Code);
			}

			var flags = new byte[flagCount];
			foreach (Character c in characters)
				flags[BlockCatalog.GetLinearIndex(c.Code)] = (byte)c.Flag;
			file.AddLink(new Link(StringResolver.ResolveString(1755057004), flags));

			// Tables are written in radical order, and each one's groups ascend by residual
			// strokes. Each table is a one-byte group count, then per group a one-byte residual, a
			// two-byte character count and three-byte code points.
			file.AddLink(new Link(StringResolver.ResolveString(1755057022), Write(writer =>
			{
				foreach (SortedDictionary<int, List<int>> table in tables)
				{
					writer.WriteInt(table.Count, 1);
					foreach (KeyValuePair<int, List<int>> group in table)
					{
						writer.WriteInt(group.Key, 1);
						writer.WriteInt(group.Value.Count, 2);
						foreach (int code in group.Value)
							writer.WriteInt(code, 3);
					}
				}
			})));

			// Both reading sources get the same layout: groups keyed by the low 16 bits of a
			// syllable's raw value, holding characters in source order.
			foreach (CharacterSource source in new CharacterSource[] { new GlyphSetOne(), new GlyphSetTwo() })
			{
				var groups = new SortedDictionary<int, List<int>>();
				foreach (Character c in characters)
				{
					SyllableBase[] readings = source is GlyphSetOne ? c.Record.Readings : c.Record.AltReadings;
					if (readings != null)
					{
						foreach (SyllableBase reading in readings)
							Add(groups, reading.GetRawValue() & 0xFFFF, c.Code);
					}
				}
				file.AddLink(new Link(source.GetDataName(), Write(writer =>
				{
					// All keys and counts come first, then all code lists in the same order, so a
					// reader finds a group's codes by summing the counts before it.
					writer.WriteInt(groups.Count, 2);
					foreach (KeyValuePair<int, List<int>> group in groups)
					{
						writer.WriteInt(group.Key, 3);
						writer.WriteInt(group.Value.Count, 2);
					}
					foreach (List<int> codes in groups.Values)
					{
						foreach (int code in codes)
							writer.WriteInt(code, 3);
					}
				})));
			}

			// Writes the three kinds in array order. Each is a two-byte entry count, then per
			// entry a three-byte code, a one-byte form count and the forms. Entries follow
			// dictionary enumeration order, not sorted order.
			file.AddLink(new Link(StringResolver.ResolveString(1755074176), Write(writer =>
			{
				foreach (Dictionary<int, List<int>> kind in relations)
				{
					writer.WriteInt(kind.Count, 2);
					foreach (KeyValuePair<int, List<int>> entry in kind)
					{
						writer.WriteInt(entry.Key, 3);
						writer.WriteInt(entry.Value.Count, 1);
						foreach (int form in entry.Value)
							writer.WriteInt(form, 3);
					}
				}
			})));
			file.Save();
		}
	}

	/// <summary>
	/// The characters holding each component at least once, twice, three and four times (keyed by
	/// the component's code shifted left by 3 plus the count less one, as MainForm2 looks them up),
	/// the components of each character, and how many characters hold each component.
	/// </summary>
	static void WriteComponents(string path, List<Character> characters)
	{
		// For example, a component 0x6728 that appears twice in one character adds that character
		// under 0x33940 and under 0x33941.
		var holders = new SortedDictionary<int, List<int>>();
		var components = new SortedDictionary<int, List<int>>();
		var counts = new SortedDictionary<int, int>();
		foreach (Character c in characters)
		{
			var seen = new Dictionary<int, int>();
			foreach (int part in c.Parts)
			{
				int times;
				seen.TryGetValue(part, out times);
				if (times < 4)
					Add(holders, part << 3 | times, c.Code);
				seen[part] = times + 1;
			}
			// Iterating over distinct parts means a character that repeats a component counts once
			// toward that component's holder count.
			foreach (int part in seen.Keys)
			{
				Add(components, c.Code, part);
				int count;
				counts.TryGetValue(part, out count);
				counts[part] = count + 1;
			}
		}
		using (DictionaryFile file = DictionaryFile.Create(path, new PackageInfo(StringResolver.ResolveString(1755056962), null, null, null)))
		{
			file.AddLink(new Link("Data/shape_replacements.csv", WriteGroupMap(holders)));
			file.AddLink(new Link("Data/dataset_components.csv", WriteGroupMap(components)));
			file.AddLink(new Link(StringResolver.ResolveString(1755056977), Write(writer =>
			{
				// Writes the packed number of components, then each component's three-byte code
				// and its packed holder count, in ascending code order.
				writer.WritePackedInt(counts.Count);
				foreach (KeyValuePair<int, int> pair in counts)
				{
					writer.WriteInt(pair.Key, 3);
					writer.WritePackedInt(pair.Value);
				}
			})));
			file.Save();
		}
	}

	/// <summary>
	/// Writes a two-byte entry count, then for each entry in ascending key order a three-byte key,
	/// a two-byte value count and three-byte values.
	/// </summary>
	static byte[] WriteGroupMap(SortedDictionary<int, List<int>> map)
	{
		return Write(writer =>
		{
			writer.WriteInt(map.Count, 2);
			foreach (KeyValuePair<int, List<int>> entry in map)
			{
				writer.WriteInt(entry.Key, 3);
				writer.WriteInt(entry.Value.Count, 2);
				foreach (int value in entry.Value)
					writer.WriteInt(value, 3);
			}
		});
	}

	/// <summary>
	/// Appends without removing duplicates, unlike Relate.
	/// </summary>
	static void Add<TKey>(IDictionary<TKey, List<int>> groups, TKey key, int value)
	{
		List<int> values;
		if (!groups.TryGetValue(key, out values))
			groups.Add(key, values = new List<int>());
		values.Add(value);
	}

	/// <summary>
	/// Disposing the BinaryStream also closes the MemoryStream, which still returns its bytes from
	/// ToArray after closing.
	/// </summary>
	static byte[] Write(Action<BinaryStream> write)
	{
		var memory = new MemoryStream();
		using (var writer = new BinaryStream(memory))
			write(writer);
		return memory.ToArray();
	}
}
