/*
 * Pairs a searched token's text, used as the key, with the entries the resolver finds for that
 * token; both are set once in the constructor and returned by the EntryList overrides.
 */
using System.Collections.Generic;

sealed class NamedMapping : EntryList {
    private string key_;
    private IList<EntryItem> items_;

    public NamedMapping(NamedToken token, TokenResolver resolver) {
        SetKey(token.GetText());
        SetItems(resolver.FindEntries(token));
    }

    public override string GetKey() {
        return key_;
    }

    private void SetKey(string value) {
        key_ = value;
    }

    public override IList<EntryItem> GetItems() {
        return items_;
    }

    private void SetItems(IList<EntryItem> value) {
        items_ = value;
    }
}
