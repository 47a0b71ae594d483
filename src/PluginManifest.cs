/*
 * Reads a package manifest from an XML file, or from an XML entry inside an archive when the path
 * has a given suffix, and builds a PluginManifest around a PackageInfo. Load reads root attributes
 * first, then file entries, an optional payload, meta entries, field definitions, filter
 * annotations, source documents with their loaders and excludes, throwing DataFormatException when
 * a required part is missing or malformed. ReadMetaEntries must run before ReadFields, whose
 * defaults take the first meta entry's name. ResolvePath later joins relative paths to the
 * manifest's location.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

/// <summary>Describes an add-on package loaded from a manifest.</summary>
internal sealed partial class PluginManifest
{
	private string metafile;
	private string entryName;
	private string fullRootPath;
	private int precision;
	private int density;
	private string locale;
	private EncodingKind kind;
	private bool isDefault;
	private List<Annotation> filters;
	private List<SourceDocument> sources;
	private List<string> excludes;
	private List<ManifestEntry> entries;
	private PackageInfo info = new PackageInfo();

	private PluginManifest(PackageInfo info, string kind)
	{
		this.info = info;
		SetSources(new List<SourceDocument>());
		SetFilters(new List<Annotation>());
		SetExcludes(new List<string>());
		SetEntries(new List<ManifestEntry>());
		// The kind is compared in upper case, so matching ignores letter case; two resolved names
		// select Unicode, one selects Utf8, and anything else, including null or empty, gives
		// Default.
		string value = (kind ?? string.Empty).ToUpperInvariant();
		if (value == StringResolver.ResolveString(1755112176) || value == StringResolver.ResolveString(1755112130))
		{
			SetKind(EncodingKind.Unicode);
			return;
		}
		if (value == StringResolver.ResolveString(1755086425))
		{
			SetKind(EncodingKind.Utf8);
			return;
		}
		SetKind(EncodingKind.Default);
	}

	/// <summary>Gets the path of the manifest file.</summary>
	/// <returns>A <see cref="T:System.String"/> value.</returns>
	internal string FilePath()
	{
		return metafile;
	}

	private void SetFilePath(string value)
	{
		metafile = value;
	}

	/// <summary>Gets the name of the archive entry holding the manifest.</summary>
	/// <returns>A <see cref="T:System.String"/> value.</returns>
	internal string EntryName()
	{
		return entryName;
	}

	private void SetEntryName(string value)
	{
		entryName = value;
	}

	/// <summary>Gets the full root path.</summary>
	/// <returns>A <see cref="T:System.String"/> value.</returns>
	public string Directory()
	{
		return fullRootPath;
	}

	private void SetDirectory(string value)
	{
		fullRootPath = value;
	}

	/// <summary>Gets the precision, between 0 and 8.</summary>
	/// <returns>A <see cref="System.Int32"/> value.</returns>
	public int Precision()
	{
		return precision;
	}

	/// <summary>
	/// Stores the value as given; Load clamps it to 0 through 8.
	/// </summary>
	private void SetPrecision(int value)
	{
		precision = value;
	}

	/// <summary>Gets the density, between 0 and 8.</summary>
	/// <returns>A <see cref="System.Int32"/> value.</returns>
	public int Density()
	{
		return density;
	}

	private void SetDensity(int value)
	{
		density = value;
	}

	/// <summary>Gets the locale.</summary>
	/// <returns>A <see cref="T:System.String"/> value.</returns>
	public string Locale()
	{
		return locale;
	}

	/// <summary>Sets the locale.</summary>
	/// <param name="value">The locale.</param>
	public void SetLocale(string value)
	{
		locale = value;
	}

	/// <summary>Gets the kind.</summary>
	/// <returns>An <see cref="EncodingKind"/> value.</returns>
	public EncodingKind Kind()
	{
		return kind;
	}

	private void SetKind(EncodingKind value)
	{
		kind = value;
	}

	/// <summary>Gets a value indicating whether this package is a default one.</summary>
	/// <returns><c>true</c> if default; otherwise, <c>false</c>.</returns>
	public bool IsDefault()
	{
		return isDefault;
	}

	private void SetIsDefault(bool value)
	{
		isDefault = value;
	}

	public List<Annotation> Filters()
	{
		return filters;
	}

	private void SetFilters(List<Annotation> value)
	{
		filters = value;
	}

	public List<SourceDocument> Sources()
	{
		return sources;
	}

	private void SetSources(List<SourceDocument> value)
	{
		sources = value;
	}

	public List<string> Excludes()
	{
		return excludes;
	}

	private void SetExcludes(List<string> value)
	{
		excludes = value;
	}

	public List<ManifestEntry> Entries()
	{
		return entries;
	}

	private void SetEntries(List<ManifestEntry> value)
	{
		entries = value;
	}

	public PackageInfo Info()
	{
		return info;
	}

	/// <summary>Loads a manifest from an XML file or from an archive.</summary>
	/// <param name="path">The path of the file.</param>
	/// <returns>A <see cref="PluginManifest"/>.</returns>
	public static PluginManifest Load(string path)
	{
		XmlDocument document = new XmlDocument();
		// With no resolver, XmlDocument does not fetch external DTDs or entities the manifest
		// refers to.
		document.XmlResolver = null;
		string entryName = null;
		// Paths ending in the resolved suffix, in any letter case, are opened as archives; any
		// other path is loaded as plain XML.
		if (path.EndsWith(StringResolver.ResolveString(1755067399), StringComparison.OrdinalIgnoreCase))
		{
			using (ArchiveReader archive = new ArchiveReader(path, Encoding.Default))
			{
				// A fixed entry name is tried first, then the archive's file name without
				// extension plus a resolved suffix, so an archive named Foo can hold its manifest
				// under a name derived from Foo.
				ArchiveEntry entry = archive.FindEntry(StringResolver.ResolveString(1755112102))
					?? archive.FindEntry(Path.GetFileNameWithoutExtension(path) + StringResolver.ResolveString(1755112118));
				if (entry == null)
					throw new DataFormatException(StringResolver.ResolveString(1755112269));
				// Entries larger than 131072 bytes are rejected before any XML is parsed.
				if (entry.GetSize() > 131072L)
					throw new DataFormatException(StringResolver.ResolveString(1755112077) + entry.GetName() + StringResolver.ResolveString(1755112300));
				// A non-null entry name marks the manifest as archive-based, which changes how
				// ResolvePath builds paths.
				entryName = entry.GetName();
				using (ArchiveEntryStream stream = entry.OpenRead())
				{
					document.Load(stream);
				}
			}
		}
		else
		{
			document.Load(path);
		}

		XmlElement root = document.DocumentElement;
		string name = root.GetAttribute(StringResolver.ResolveString(1755084548));
		// The package name must be usable as a file name; an empty attribute is allowed and falls
		// back to the manifest's file name without extension.
		if (name.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
			throw new DataFormatException(StringResolver.ResolveString(1755112200), path);

		PluginManifest manifest = new PluginManifest(
			new PackageInfo(
				name.Length > 0 ? name : Path.GetFileNameWithoutExtension(path),
				root.GetAttribute(StringResolver.ResolveString(1755112439)),
				root.GetAttribute(StringResolver.ResolveString(1755063074)),
				XmlValueIO.Read(root, StringResolver.ResolveString(1755112384))),
			root.GetAttribute(StringResolver.ResolveString(1755112406)));
		manifest.SetFilePath(path);
		// Directory gets a resolved suffix appended, so relative names such as the payload file
		// are joined to it by plain concatenation.
		manifest.SetDirectory(Path.GetDirectoryName(Path.GetFullPath(path)) + StringResolver.ResolveString(1755066219));
		manifest.SetEntryName(entryName);
		manifest.SetIsDefault(XmlValueIO.Read(root, StringResolver.ResolveString(1755112357), false));
		// Precision and density default to 4 and are clamped to 0 through 8: -3 becomes 0, 12
		// becomes 8, 5 stays.
		manifest.SetPrecision(XmlValueIO.Read(root, StringResolver.ResolveString(1755112325), 4));
		manifest.SetLocale(XmlValueIO.Read(root, StringResolver.ResolveString(1755112343), null));
		if (manifest.Precision() < 0)
			manifest.SetPrecision(0);
		else if (manifest.Precision() > 8)
			manifest.SetPrecision(8);
		manifest.SetDensity(XmlValueIO.Read(root, StringResolver.ResolveString(1755118695), 4));
		if (manifest.Density() < 0)
			manifest.SetDensity(0);
		else if (manifest.Density() > 8)
			manifest.SetDensity(8);

		PackageInfo packageInfo = manifest.Info();
		packageInfo.SetSignature(root.GetAttribute(StringResolver.ResolveString(1755118711)));
		packageInfo.SetNotes(root.GetAttribute(StringResolver.ResolveString(1755118669)));
		// Each selected element names a file through one attribute or, failing that, a second; an
		// element where neither survives SanitizePath is skipped. Elements carrying both mapping
		// attributes become MappedManifestEntry, the rest FileManifestEntry, and each kept file is
		// also added to the package keywords.
		foreach (XmlElement element in root.SelectNodes(StringResolver.ResolveString(1755118685)))
		{
			string file = SanitizePath(element.GetAttribute(StringResolver.ResolveString(1755054228)));
			if (string.IsNullOrEmpty(file))
			{
				file = SanitizePath(element.GetAttribute(StringResolver.ResolveString(1755086704)));
				if (string.IsNullOrEmpty(file))
					continue;
			}
			if (element.HasAttribute(StringResolver.ResolveString(1755118625)) && element.HasAttribute(StringResolver.ResolveString(1755118643)))
			{
				manifest.Entries().Add(new MappedManifestEntry(file,
					element.GetAttribute(StringResolver.ResolveString(1755118625)),
					element.GetAttribute(StringResolver.ResolveString(1755118643))));
			}
			else
			{
				manifest.Entries().Add(new FileManifestEntry(file));
			}
			packageInfo.GetKeywords().Add(file);
		}

		if (root.HasAttribute(StringResolver.ResolveString(1755077940)))
		{
			// Any failure here, whether a rejected path or an error while reading the file,
			// surfaces as the same DataFormatException naming the manifest path.
			try
			{
				string payloadFile = SanitizePath(root.GetAttribute(StringResolver.ResolveString(1755077940)));
				if (payloadFile == null)
					throw new DataFormatException(StringResolver.ResolveString(1755118594), path);
				packageInfo.SetPayload(LinkBuilder.ReadFile(manifest.Directory() + payloadFile));
			}
			catch (Exception)
			{
				throw new DataFormatException(StringResolver.ResolveString(1755118594), path);
			}
		}

		// ReadMetaEntries always leaves at least one meta entry, which ReadFields then uses as its
		// default entry name, so this order must hold.
		ReadMetaEntries(root, packageInfo);
		IList<FieldDefinition> fields = ReadFields(root, packageInfo);
		AnnotationReader.ReadAll(root, manifest.Filters());

		// A manifest must declare at least one source element.
		XmlNodeList sourceNodes = root.SelectNodes(StringResolver.ResolveString(1755118821));
		if (sourceNodes.Count == 0)
			throw new DataFormatException(StringResolver.ResolveString(1755118797), path);
		foreach (XmlElement element in sourceNodes)
		{
			SourceDocument source = new SourceDocument(element.GetAttribute(StringResolver.ResolveString(1755086704)));
			source.SetCompressed(XmlValueIO.Read(element, StringResolver.ResolveString(1755118752), false));
			source.SetTitle(element.GetAttribute(StringResolver.ResolveString(1755118724)));
			try
			{
				// A missing encoding name means Encoding.Default; a name Encoding.GetEncoding does
				// not know throws ArgumentException, reported as DataFormatException.
				string encodingName = element.GetAttribute(StringResolver.ResolveString(1755063100));
				source.SetEncoding(!string.IsNullOrEmpty(encodingName) ? Encoding.GetEncoding(encodingName) : Encoding.Default);
			}
			catch (ArgumentException)
			{
				throw new DataFormatException(StringResolver.ResolveString(1755118959), path);
			}
			// The first matching test picks the loader, in the order table, delimited, code point
			// list, structured; the three field-based loaders receive the fields read above, and
			// an element matching none fails at the check below.
			if (element.SelectSingleNode(StringResolver.ResolveString(1755111657)) != null)
				source.SetLoader(new TableFileLoader(fields, element));
			else if (element.SelectSingleNode(StringResolver.ResolveString(1755056101)) != null)
				source.SetLoader(new DelimitedFileLoader(fields, element));
			else if (element.HasAttribute(StringResolver.ResolveString(1755114177)))
				source.SetLoader(new CodePointListLoader(element));
			else if (element.SelectSingleNode(StringResolver.ResolveString(1755118932)) != null)
				source.SetLoader(new StructuredFileLoader(fields, element));
			if (source.GetLoader() == null)
				throw new DataFormatException(StringResolver.ResolveString(1755118911), path);
			// Annotations read from the source element go to that source's own list, apart from
			// the root-level filters read earlier.
			AnnotationReader.ReadAll(element, source.GetAnnotations());
			manifest.Sources().Add(source);
		}

		XmlNodeList excludeNodes = root.SelectNodes(StringResolver.ResolveString(1755119044));
		foreach (XmlElement element in excludeNodes)
		{
			// Exclude paths rejected by SanitizePath are dropped without error.
			string file = SanitizePath(element.GetAttribute(StringResolver.ResolveString(1755086704)));
			if (file != null)
				manifest.Excludes().Add(file);
		}
		return manifest;
	}

	/// <summary>
	/// Returns null for empty or whitespace-only input, for a path that starts with a slash once
	/// backslashes become slashes, for any containing a resolved substring and for any with a
	/// colon; otherwise returns the trimmed, slash-normalised path. For example, ' sub\a.txt '
	/// gives 'sub/a.txt', '\x' becomes '/x' and is rejected, and 'C:\x' is rejected for its colon.
	/// </summary>
	private static string SanitizePath(string value)
	{
		if (value.Length == 0)
			return null;
		value = value.Trim().Replace('\\', '/');
		if (value.Length == 0 || value[0] == '/' || value.Contains(StringResolver.ResolveString(1755119008)) || value.IndexOf(':') != -1)
			return null;
		return value;
	}

	private static void ReadMetaEntries(XmlElement root, PackageInfo packageInfo)
	{
		// Without meta elements a single default entry is made, named by a resolved prefix plus a
		// hash of the package name and valued with that name; otherwise each element adds one
		// entry from two attributes.
		XmlNodeList nodes = root.SelectNodes(StringResolver.ResolveString(1755119038));
		if (nodes.Count == 0)
		{
			packageInfo.GetEntries().Add(new MetaEntry(StringResolver.ResolveString(1755112878) + HashFunctions.Compute(packageInfo.GetName()), packageInfo.GetName()));
			return;
		}
		IList<MetaEntry> metaEntries = packageInfo.GetEntries();
		foreach (XmlElement element in nodes)
		{
			metaEntries.Add(new MetaEntry(element.GetAttribute(StringResolver.ResolveString(1755084773)), element.GetAttribute(StringResolver.ResolveString(1755112384))));
		}
	}

	private static IList<FieldDefinition> ReadFields(XmlElement root, PackageInfo packageInfo)
	{
		// Field definitions are appended to the package's group list, and that same list is
		// returned. Without field elements a single non-searchable default field is created, tied
		// to the first meta entry.
		XmlNodeList nodes = root.SelectNodes(StringResolver.ResolveString(1755118993));
		if (nodes.Count == 0)
		{
			IList<FieldDefinition> groups = packageInfo.GetGroups();
			FieldDefinition field = new FieldDefinition(StringResolver.ResolveString(1755063275), packageInfo.GetEntries()[0].GetEntryName(),
				StringResolver.ResolveString(1755119231), StringResolver.ResolveString(1755068058));
			field.SetSearchable(false);
			groups.Add(field);
			return packageInfo.GetGroups();
		}
		IList<FieldDefinition> fields = packageInfo.GetGroups();
		char[] separators = new char[] { ',', ';', ' ' };
		foreach (XmlElement element in nodes)
		{
			string name = element.GetAttribute(StringResolver.ResolveString(1755084773));
			// Elements with blank names are skipped; if every element is skipped and the group
			// list is still empty, the check after the loop throws.
			if (name.Trim().Length == 0)
				continue;
			string entry = element.GetAttribute(StringResolver.ResolveString(1755119178)).Trim();
			// An empty or whitespace-only entry attribute falls back to the first meta entry's
			// name.
			FieldDefinition definition = new FieldDefinition(name, entry.Length > 0 ? entry : packageInfo.GetEntries()[0].GetEntryName(),
				element.GetAttribute(StringResolver.ResolveString(1755112384)), element.GetAttribute(StringResolver.ResolveString(1755119173)));
			// Searchable is cleared only when ParseBool returns false; multi-valued below is set
			// only when it returns true.
			if (!NumberText.ParseBool(element.GetAttribute(StringResolver.ResolveString(1755119189)), true))
				definition.SetSearchable(false);
			if (element.HasAttribute(StringResolver.ResolveString(1755119164)))
				definition.SetPrefix(element.GetAttribute(StringResolver.ResolveString(1755119164)));
			if (element.HasAttribute(StringResolver.ResolveString(1755119112)))
				definition.SetSuffix(element.GetAttribute(StringResolver.ResolveString(1755119112)));
			if (NumberText.ParseBool(element.GetAttribute(StringResolver.ResolveString(1755119131)), false))
				definition.SetMultiValued(true);
			if (element.HasAttribute(StringResolver.ResolveString(1755119338)))
				definition.SetLinkFormat(element.GetAttribute(StringResolver.ResolveString(1755119338)));
			if (element.HasAttribute(StringResolver.ResolveString(1755119357)))
			{
				// A link target with no link format yet takes a resolved default format, so a link
				// format applied just above is kept.
				definition.SetLinkTarget(element.GetAttribute(StringResolver.ResolveString(1755119357)));
				if (string.IsNullOrEmpty(definition.GetLinkFormat()))
					definition.SetLinkFormat(StringResolver.ResolveString(1755119308));
			}
			if (element.HasAttribute(StringResolver.ResolveString(1755119301)))
				definition.SetDisplayFormat(element.GetAttribute(StringResolver.ResolveString(1755119301)));
			if (element.HasAttribute(StringResolver.ResolveString(1755119277)))
				definition.SetFontName(element.GetAttribute(StringResolver.ResolveString(1755119277)));
			definition.SetHidden(XmlValueIO.Read(element, StringResolver.ResolveString(1755119246), false));
			if (element.HasAttribute(StringResolver.ResolveString(1755119255)))
			{
				// Column numbers are split on commas, semicolons and spaces, parsed as bytes and
				// shifted from one-based to zero-based. Zero, negative values, values above 255,
				// empty parts and non-numbers are dropped, so '1,3;0 x' keeps 0 and 2, joined with
				// a resolved separator.
				string[] parts = element.GetAttribute(StringResolver.ResolveString(1755119255)).Split(separators);
				List<string> indexes = new List<string>(parts.Length);
				foreach (string part in parts)
				{
					byte number;
					if (byte.TryParse(part, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && number > 0)
					{
						number--;
						indexes.Add(number.ToString(CultureInfo.InvariantCulture));
					}
				}
				definition.SetColumnIndexes(string.Join(StringResolver.ResolveString(1755084601), indexes.ToArray()));
			}
			List<Annotation> annotations = new List<Annotation>();
			AnnotationReader.ReadAll(element, annotations);
			foreach (Annotation annotation in annotations)
				definition.AddAnnotation(annotation);
			fields.Add(definition);
		}
		if (fields.Count == 0)
			throw new DataFormatException(StringResolver.ResolveString(1755119487));
		return fields;
	}

	/// <summary>Reads an integer attribute; 0 if it is missing or invalid.</summary>
	/// <param name="element">The element.</param>
	/// <param name="name">The attribute name.</param>
	/// <returns>A <see cref="System.Int32"/> value.</returns>
	internal static int GetIntAttribute(XmlElement element, string name)
	{
		int value;
		// NumberStyles.Integer with the invariant culture accepts surrounding whitespace and a
		// leading sign but no group separators; TryParse leaves the value at 0 on failure.
		int.TryParse(element.GetAttribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		return value;
	}

	/// <summary>Resolves a path relative to this package.</summary>
	/// <param name="path">The path.</param>
	/// <returns>A <see cref="T:System.String"/> value.</returns>
	internal string ResolvePath(string path)
	{
		// Rooted paths come back unchanged. For an archive-based manifest a relative path is
		// appended to the archive's own path after a resolved separator; otherwise it is appended
		// to Directory, which already ends with its suffix.
		if (!Path.IsPathRooted(path))
		{
			if (!string.IsNullOrEmpty(EntryName()))
				return FilePath() + StringResolver.ResolveString(1755073840) + path;
			return Directory() + path;
		}
		return path;
	}
}
