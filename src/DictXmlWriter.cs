/*
 * An XmlWriter that builds no XML document of its own; it turns a sequence of Write calls into
 * updates on an ElementSink frame, driven by the state held in stage. The root must be "abook",
 * and it contains "dialect" elements. A "title" attribute's text goes into frame.Text. A "Name"
 * attribute's text picks a dialect index. The content that follows is written through an inner
 * XmlWriter into xmlBuilder. When the element that opened a cell closes, that buffered XML is
 * stored as a DataEntry in frame.Cells. Calls that arrive in the wrong state throw
 * DataFormatException or InvalidOperationException.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Xml;

sealed partial class DictXmlWriter : XmlWriter
{
    /// <summary>
    /// Holds one display name per WriterState value and is indexed by the enum's integer value, so
    /// its order must follow the enum's declaration order.
    /// </summary>
    static readonly string[] stateNames = new string[]
    {
        StringResolver.ResolveString(1755113889),
        StringResolver.ResolveString(1755113856),
        StringResolver.ResolveString(1755114083),
        StringResolver.ResolveString(1755114048),
        StringResolver.ResolveString(1755114017),
        StringResolver.ResolveString(1755113990),
        StringResolver.ResolveString(1755114217),
        StringResolver.ResolveString(1755114224)
    };

    /// <summary>
    /// The inner cell writer runs with character checking off, accepts fragments so a cell may hold
    /// bare text or several top-level nodes, and writes no declaration or indentation, so the
    /// stored string is only the cell content.
    /// </summary>
    static XmlWriterSettings settings = new XmlWriterSettings()
    {
        CheckCharacters = false,
        ConformanceLevel = ConformanceLevel.Fragment,
        Indent = false,
        OmitXmlDeclaration = true
    };

    ElementSink frame;
    /// <summary>
    /// Maps each dialect name to its byte index; its Count also bounds the numeric form of a Name
    /// value.
    /// </summary>
    IDictionary<string, byte> dialects;
    WriterState stage;
    XmlWriter xmlWriter;
    /// <summary>
    /// Counts the elements opened inside the current cell; a close at depth 0 ends the cell itself.
    /// </summary>
    int cellDepth;
    /// <summary>
    /// Collects the text of the Name attribute, possibly over several WriteString calls.
    /// </summary>
    string aname;
    StringBuilder xmlBuilder = new StringBuilder();
    /// <summary>
    /// Holds the chosen dialect index, or -1 when none has been chosen for the current cell.
    /// </summary>
    int current = -1;

    public DictXmlWriter(ElementSink frame, IDictionary<string, byte> dialects)
    {
        this.frame = frame;
        this.dialects = dialects;
        xmlWriter = XmlWriter.Create(xmlBuilder, settings);
    }

    /// <summary>
    /// Close only flushes and does not move stage to Closed, unlike WriteEndDocument.
    /// </summary>
    public override void Close()
    {
        this.Flush();
    }

    public override void Flush()
    {
        // Ends the frame's current line and discards any partly built cell.
        frame.EndLine(null);
        clear();
    }

    bool hasDialect()
    {
        // With a single dialect there is no need to choose one; the cell is stored with index 0
        // when current is still -1.
        return current != -1 || dialects.Count == 1;
    }

    XmlWriter getCellWriter()
    {
        if (stage != WriterState.Cell)
        {
            throw new InvalidOperationException(StringResolver.ResolveString(1755114502) + CurrentStateName() + StringResolver.ResolveString(1755114527));
        }
        return xmlWriter;
    }

    internal bool IsAcceptingContent()
    {
        // True in the states where a dialect element is open and has not yet been closed.
        return stage == WriterState.AttributesStopped || stage == WriterState.AttributesGetNameValue || stage == WriterState.Cell;
    }

    internal string CurrentStateName()
    {
        return stateNames[(int)stage];
    }

    /// <summary>
    /// Routes text by stage: title text is appended to frame.Text, Name text is appended to aname,
    /// and cell text goes to the inner writer. Text in the other states is rejected.
    /// </summary>
    void checkPlainText(string text)
    {
        switch (stage)
        {
            case WriterState.AttributesStopped:
                throw new DataFormatException(StringResolver.ResolveString(1755114746) + NumberText.SafeSubstring(text, 0, 32) + StringResolver.ResolveString(1755114701));
            case WriterState.AttributesStartValue:
                frame.Text += text;
                return;
            case WriterState.AttributesEndValue:
                throw new DataFormatException(StringResolver.ResolveString(1755114746) + NumberText.SafeSubstring(text, 0, 32) + StringResolver.ResolveString(1755114682));
            case WriterState.AttributesGetNameValue:
                aname += text;
                return;
            case WriterState.Cell:
                getCellWriter().WriteString(text);
                return;
            case WriterState.Closed:
                throw new InvalidOperationException(@"The writer is closed");
            default:
                throw new InvalidOperationException(StringResolver.ResolveString(1755114818) + NumberText.SafeSubstring(text, 0, 32));
        }
    }

    public override string LookupPrefix(string ns)
    {
        // Always returns an empty string, which matches this writer's refusal of namespaces.
        return string.Empty;
    }

    public override void WriteBase64(byte[] buffer, int index, int count)
    {
        throw new NotSupportedException(StringResolver.ResolveString(1755114753));
    }

    public override void WriteCData(string text)
    {
        throw new NotSupportedException(StringResolver.ResolveString(1755115004));
    }

    public override void WriteCharEntity(char ch)
    {
        // A character entity is handled as plain text.
        checkPlainText(ch.ToString());
    }

    public override void WriteChars(char[] buffer, int index, int count)
    {
        checkPlainText(new string(buffer, index, count));
    }

    public override void WriteComment(string text)
    {
        throw new NotSupportedException(StringResolver.ResolveString(1755114965));
    }

    public override void WriteDocType(string name, string pubid, string sysid, string subset)
    {
        throw new NotSupportedException(StringResolver.ResolveString(1755114880));
    }

    public override void WriteEndAttribute()
    {
        if (stage == WriterState.Cell)
        {
            getCellWriter().WriteEndAttribute();
        }
        else if (stage == WriterState.AttributesStartValue)
        {
            stage = WriterState.AttributesEndValue;
        }
        else if (stage == WriterState.AttributesGetNameValue)
        {
            // This is reached when a Name attribute closes without any text having been written.
            if (aname == null)
                throw new DataFormatException("Attribute name cannot be null string");

            byte asIndex;
            // A number from 1 to Count is taken as a 1-based index. For example, "2" with three
            // dialects gives current 1. A "0", a number above Count, or any non-number falls
            // through to the name lookup, so a dialect literally named "1" is reached by index
            // rather than by name.
            if (Byte.TryParse(aname, out asIndex) && asIndex > 0 && asIndex <= dialects.Count)
            {
                current = asIndex = (byte)(asIndex - 1);
            }
            else if (dialects.TryGetValue(aname, out asIndex))
            {
                current = asIndex;
            }
            else
            {
                throw new DataFormatException("Failed to get dialect index identified by name " + aname);
            }

            // From here on the cell's content is written through the inner writer.
            aname = null;
            stage = WriterState.Cell;
        }
        else
        {
            // This error is raised for closing attributes in Initial, Document, AttributesStopped,
            // AttributesEndValue and Closed.
            throw new DataFormatException(@"Cell has only one attribute - 'Title', should not be closing another one here");
        }
    }

    public override void WriteEndDocument()
    {
        Flush();
        // Any later text or element call now throws.
        stage = WriterState.Closed;
    }

    public override void WriteEndElement()
    {
        writeCloseElement(false);
    }

    void writeCloseElement(bool fullClose)
    {
        switch (stage)
        {
            case WriterState.Initial:
                throw new DataFormatException(StringResolver.ResolveString(1755115242));
            // Closing the root element flushes the frame and shuts the writer.
            case WriterState.Document:
                Flush();
                stage = WriterState.Closed;
                return;
            // Closing a dialect element that received no attributes just discards cell state and
            // returns to the root level.
            case WriterState.AttributesStopped:
                clear();
                stage = WriterState.Document;
                return;
            case WriterState.AttributesEndValue:
            case WriterState.AttributesGetNameValue:
                // Closing a dialect element after its title or name ends the frame line. It then
                // resets the frame text and waits for another dialect element.
                frame.EndLine(null);
                // The mask 0xfe tests bits 1 to 7 of Position. The test is true for 0, 1 and 256,
                // but false for 2 or 3.
                if ((frame.Position & 0xfe) == 0)
                {
                    frame.Canvas.AddHSkip(frame.Position);
                }
                clear();
                frame.Text = string.Empty;
                stage = WriterState.AttributesStopped;
                return;
            case WriterState.Cell:
                if (cellDepth > 0)
                {
                    cellDepth--;
                    // A full close makes the inner writer emit an explicit end tag even for an
                    // empty element.
                    if (fullClose)
                        getCellWriter().WriteFullEndElement();
                    else
                        getCellWriter().WriteEndElement();
                }
                else
                {
                    // Any start tag or attribute still open in the inner writer is closed before
                    // flushing, so the captured string is complete.
                    if (xmlWriter.WriteState == WriteState.Attribute || xmlWriter.WriteState == WriteState.Element)
                    {
                        xmlWriter.WriteEndDocument();
                    }
                    xmlWriter.Flush();

                    // The buffered XML becomes this cell's entry. stage then returns to
                    // AttributesEndValue, so another Name attribute can start the next cell.
                    frame.Cells.Add(new DataEntry((byte)(current == -1 ? 0 : current), xmlBuilder.ToString()));
                    clear();
                    stage = WriterState.AttributesEndValue;
                }

                return;
            case WriterState.Closed:
                throw new DataFormatException(@"The writer is closed");
            default:
                return;
        }
    }

    void clear()
    {
        // Resets only the per-cell state; stage and aname are left as they are.
        current = -1;
        xmlBuilder.Length = 0;
        cellDepth = 0;
    }

    public override void WriteEntityRef(string name)
    {
        if (stage == WriterState.Cell)
        {
            getCellWriter().WriteEntityRef(name);
        }
        else
        {
            throw new NotSupportedException(StringResolver.ResolveString(1755115192) + CurrentStateName() + StringResolver.ResolveString(1755115137) + name + "'");
        }
    }

    public override void WriteFullEndElement()
    {
        writeCloseElement(true);
    }

    public override void WriteProcessingInstruction(string name, string text)
    {
        throw new NotSupportedException(StringResolver.ResolveString(1755115385));
    }

    public override void WriteRaw(string data)
    {
        throw new NotSupportedException(StringResolver.ResolveString(1755115346));
    }

    public override void WriteRaw(char[] buffer, int index, int count)
    {
        throw new NotSupportedException(StringResolver.ResolveString(1755115346));
    }

    public override void WriteStartAttribute(string prefix, string localName, string ns)
    {
        if (!string.IsNullOrEmpty(prefix))
        {
            // Any prefixed attribute is refused, including a namespace declaration.
            throw new NotSupportedException("Cannot write attribute " + (prefix == "xmlns" ? localName : prefix) + "'");
        }

        // A non-empty namespace is replaced with an empty one before it reaches the cell writer.
        if (!string.IsNullOrEmpty(ns))
            ns = string.Empty;

        if (stage == WriterState.Cell)
        {
            // Attributes written inside a cell are copied into the cell's XML.
            getCellWriter().WriteStartAttribute(prefix, localName, ns);
            return;
        }
        else if (stage == WriterState.AttributesEndValue)
        {
            // The comparison is case-sensitive: "Name" here, "title" below.
            if (localName != "Name")
                throw new DataFormatException(StringResolver.ResolveString(1755115420));
            stage = WriterState.AttributesGetNameValue;
            return;
        }
        else if (stage == WriterState.AttributesStopped)
        {
            if (localName != "title")
                throw new DataFormatException(StringResolver.ResolveString(1755113541));
            stage = WriterState.AttributesStartValue;
            return;
        }

        throw new NotSupportedException("Cannot write attribute '" + localName + "' here");
    }

    public override void WriteStartDocument(bool standalone)
    {
        WriteStartDocument();
    }

    public override void WriteStartDocument()
    {
        if (stage != WriterState.Initial)
        {
            throw new InvalidOperationException(StringResolver.ResolveString(1755113720));
        }
        else
        {
            // stage stays Initial, so the next call must open the "abook" root.
            frame.RemoveBreaks();
            return;
        }
    }

    public override void WriteStartElement(string prefix, string localName, string ns)
    {
        if (!string.IsNullOrEmpty(prefix) || !string.IsNullOrEmpty(ns))
        {
            throw new NotSupportedException("Cannot write namespaces");
        }

        switch (stage)
        {
            case WriterState.Initial:
                if (localName == "abook")
                {
                    stage = WriterState.Document;
                }
                else
                {
                    throw new DataFormatException(StringResolver.ResolveString(1755113825));
                }

                break;
            case WriterState.Document:
                if (localName == "dialect")
                {
                    stage = WriterState.AttributesStopped;
                    break;
                }
                else
                {
                    throw new DataFormatException(StringResolver.ResolveString(1755113818));
                }
            // A further "dialect" start is accepted without changing state.
            case WriterState.AttributesStopped:
                if (localName != "dialect")
                {
                    throw new DataFormatException(StringResolver.ResolveString(1755113818));
                }
                break;
            // A "leftMargin" element opened while the title is being written ends the title stage.
            case WriterState.AttributesStartValue:
                if (localName == "leftMargin")
                {
                    stage = WriterState.AttributesEndValue;
                }
                else
                {
                    throw new DataFormatException(StringResolver.ResolveString(1755113739));
                }
                break;
            case WriterState.AttributesEndValue:
                if (localName != "leftMargin")
                {
                    throw new DataFormatException(StringResolver.ResolveString(1755113739));
                }
                break;
            case WriterState.AttributesGetNameValue:
                if (this.hasDialect())
                {
                    // An element opened while the name is still being collected ends the name and
                    // enters cell mode; the shared Cell branch counts it as nested in the cell.
                    aname = null;
                    stage = WriterState.Cell;
                    goto case WriterState.Cell;
                }
                else
                {
                    throw new InvalidOperationException(@"Cell opening element should be located inside" + @" one of the <Dialect0..3> elements");
                }
            case WriterState.Cell:
                cellDepth++;
                getCellWriter().WriteStartElement(localName);
                return;
            case WriterState.Closed:
                throw new InvalidOperationException(@"The writer is closed");

            // Start elements in any unlisted state are ignored.
            default:
                break;
        }
    }

    public override WriteState WriteState
    {
        // Reading this property always throws; this writer reports its state through
        // CurrentStateName and IsAcceptingContent.
        get { throw new NotSupportedException(); }
    }

    public override void WriteString(string text)
    {
        checkPlainText(text);
    }

    public override void WriteSurrogateCharEntity(char lowChar, char highChar)
    {
        // XmlWriter passes the low surrogate first, so the pair is rebuilt in UTF-16 order, high
        // then low.
        char[] data = { highChar, lowChar };
        checkPlainText(new string(data));
    }

    public override void WriteWhitespace(string ws)
    {
        // Whitespace outside a cell is dropped, so indentation between structural elements is
        // ignored.
        if (stage == WriterState.Cell)
        {
            getCellWriter().WriteWhitespace(ws);
        }
    }
}
