/*
 * Pairs one code point with the entries a TokenResolver finds for it, which are looked up once in
 * the constructor; as an EntryList, its key is that code point's character, two UTF-16 units above
 * U+FFFF.
 */
using System.Collections.Generic;

sealed class CodePointMapping : EntryList {
    private int codePoint_;
    private IList<EntryItem> items_;

    public CodePointMapping(int codePoint, TokenResolver resolver) {
        SetCodePoint(codePoint);
        SetItems(resolver.FindEntries(codePoint));
    }

    public int GetCodePoint() {
        return codePoint_;
    }

    private void SetCodePoint(int value) {
        codePoint_ = value;
    }

    public string GetCharacter() {
        return char.ConvertFromUtf32(GetCodePoint());
    }

    public override string GetKey() {
        return GetCharacter();
    }

    public override IList<EntryItem> GetItems() {
        return items_;
    }

    private void SetItems(IList<EntryItem> value) {
        items_ = value;
    }
}
