/// <summary>
/// Holds the descriptive state of one named document: a title, a text encoding, compressed and
/// shared flags, a line-file loader and a list of annotations. The name and the annotation list,
/// which starts empty, are set only by the constructor. The getter returns the list itself, so
/// callers add annotations to it directly. The other setters are internal, so only this assembly
/// can change those values.
/// </summary>
internal sealed class SourceDocument {
    private string name;
    private string title;
    private System.Text.Encoding encoding;
    private bool compressed;
    private bool shared;
    private LineFileLoader loader;
    private System.Collections.Generic.List<Annotation> annotations;
    public SourceDocument(string name) {
        SetName(name);
        SetAnnotations(new System.Collections.Generic.List<Annotation>());
    }
    public string GetName() {
        return name;
    }
    private void SetName(string value) {
        name = value;
    }
    public string GetTitle() {
        return title;
    }
    internal void SetTitle(string value) {
        title = value;
    }
    public System.Text.Encoding GetEncoding() {
        return encoding;
    }
    internal void SetEncoding(System.Text.Encoding value) {
        encoding = value;
    }
    public bool IsCompressed() {
        return compressed;
    }
    internal void SetCompressed(bool value) {
        compressed = value;
    }
    public bool IsShared() {
        return shared;
    }
    internal void SetShared(bool value) {
        shared = value;
    }
    internal LineFileLoader GetLoader() {
        return loader;
    }
    internal void SetLoader(LineFileLoader value) {
        loader = value;
    }
    public System.Collections.Generic.List<Annotation> GetAnnotations() {
        return annotations;
    }
    private void SetAnnotations(System.Collections.Generic.List<Annotation> value) {
        annotations = value;
    }
}
