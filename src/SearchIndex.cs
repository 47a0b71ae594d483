/*
 * Builds and queries a stream-backed index that maps CJK code points to the positions of words
 * containing them, so that a token can be matched against equivalent words or used to rank near
 * matches. A word table holds the words and their values. Rebuild saves that table, derives
 * per-code-point posting records from it, writes them after a recorded data offset, and fills a
 * value table that maps each code point to its record's offset. WriteAttributes stores both tables
 * and the offset so the attribute-list constructor can reopen the index. Every lookup seeks the
 * one stream that all parts share.
 */
using System;
using System.Collections.Generic;

internal sealed class SearchIndex : IAttributeWritable {
    /// <summary>
    /// Keys under which the word table, value table and data offset are stored in the attribute
    /// list. WriteAttributes and the attribute-list constructor must use the same keys.
    /// </summary>
    private const byte WordTableKey = 24;
    private const byte ValueTableKey = 32;
    private const byte DataOffsetKey = 33;

    /// <summary>
    /// Shared by both tables and by the posting reads. Each lookup seeks it, so its position after
    /// a call is wherever the last read left it.
    /// </summary>
    private BinaryStream stream;
    private SparseValueTable valueTable;
    private HashedStringTable wordTable;
    /// <summary>
    /// Start of the posting records in the stream. Value-table offsets are relative to it, as
    /// WritePostings stores them. It stays 0 for a new index until Rebuild runs.
    /// </summary>
    private int dataOffset;

    /// <summary>
    /// Starts an empty index for building: the word table has no entries and the value table is set
    /// up from the given ranges.
    /// </summary>
    internal SearchIndex(BinaryStream stream, ICollection<IndexRange> ranges) {
        this.stream = stream;
        wordTable = new HashedStringTable(stream);
        valueTable = new SparseValueTable(stream, ranges);
    }

    /// <summary>
    /// Reopens an index from the attributes that WriteAttributes produced, restoring the word
    /// table, the value table and the posting start.
    /// </summary>
    internal SearchIndex(BinaryStream stream, IList<AttributeEntry> attributes) {
        this.stream = stream;
        wordTable = new HashedStringTable(stream);
        wordTable.LoadAttributes(AttributeReader.GetValue<IList<AttributeEntry>>(attributes, WordTableKey));
        valueTable = new SparseValueTable(stream, AttributeReader.GetValue<IList<AttributeEntry>>(attributes, ValueTableKey));
        dataOffset = AttributeReader.GetValue<int>(attributes, DataOffsetKey);
    }

    public int CountEntries() {
        return wordTable.GetCount();
    }

    internal IntSequence GetEntry(string word) {
        return wordTable.FindEntry(word);
    }

    internal void SetEntry(string word, int value) {
        wordTable.AddOrUpdateEntry(word, value);
    }

    /// <summary>
    /// Looks up the code point's record offset, seeks to it relative to dataOffset and returns the
    /// packed int at the record's start. Returns 0 when the code point has no record. The
    /// intersection search uses this value as a size estimate.
    /// </summary>
    internal int GetBlockScore(int codePoint) {
        IntSequence offset = valueTable.FindValue(codePoint);
        if (offset == null) {
            return 0;
        }
        stream.Seek(dataOffset, offset.GetValue());
        return stream.ReadPackedInt();
    }

    /// <summary>
    /// Chooses a strategy by how many combinations the value table reports for the token's code
    /// points. Under 30, it enumerates candidate words directly; otherwise it intersects posting
    /// lists. The intersection path returns null rather than an empty list when no word can match.
    /// </summary>
    internal IList<LinkSpan> FindMatches(NamedToken token) {
        if (valueTable.CountCombinations(token.GetCodePoints()) < 30) {
            return FindMatchesByLookup(token);
        }
        return FindMatchesByIntersection(token);
    }

    private IList<LinkSpan> FindMatchesByIntersection(NamedToken token) {
        List<LinkSpan> matches = new List<LinkSpan>();
        int[] codePoints = token.GetCodePoints();
        // Takes distinct CJK code points only, because intersecting the same list twice would not
        // narrow the result.
        TaggedCodePoint[] points = CollectCodePoints(token, false);
        int count = points.Length;
        int smallest = int.MaxValue;
        int smallestIndex = -1;
        // For each code point, sums the block scores of the point and its traditional, simplified
        // and semantic variants. A zero sum means no stored word can contain it, so the search
        // ends at once. The lowest sum and its index seed the choice of the shortest list.
        for (int k = 0; k < count; k++) {
            int codePoint = points[k].GetCodePoint();
            int total = valueTable.HasValueFor(codePoint) ? GetBlockScore(codePoint) : 0;
            ICollection<int> variants = ResourceData.GetCandidates(codePoint, CharacterVariant.Traditional | CharacterVariant.Simplified | CharacterVariant.Semantic);
            if (CollectionHelper.HasItems<int>(variants)) {
                foreach (int variant in variants) {
                    if (valueTable.HasValueFor(variant)) {
                        total += GetBlockScore(variant);
                    }
                }
            }
            if (total == 0) {
                return null;
            }
            if (total < smallest) {
                smallest = total;
                smallestIndex = k;
            }
        }
        // Actual posting lists, variants included, replace the chosen index only when shorter than
        // the best block total found above.
        List<int>[] postings = CollectPostings(points, true, true);
        count = postings.Length;
        for (int k = 0; k < count; k++) {
            List<int> list = postings[k];
            if (list.Count < smallest) {
                smallest = list.Count;
                smallestIndex = k;
            }
        }
        // Starts from the chosen list and, for each other list, keeps only positions also seen
        // there. An empty result at any step returns null. For example, lists {3,8,9}, {8,9,12}
        // and {9} leave {9}.
        Dictionary<int, int> remaining = new Dictionary<int, int>(smallest);
        Dictionary<int, int> next = new Dictionary<int, int>(smallest);
        foreach (int position in postings[smallestIndex]) {
            remaining[position] = 0;
        }
        for (int k = 0; k < count; k++) {
            if (k != smallestIndex) {
                foreach (int position in postings[k]) {
                    if (remaining.ContainsKey(position) && !next.ContainsKey(position)) {
                        next.Add(position, 0);
                    }
                }
                if (next.Count == 0) {
                    return null;
                }
                remaining = next;
                next = new Dictionary<int, int>();
            }
        }
        if (remaining.Count == 0) {
            return null;
        }
        // Position 0 is skipped. Each surviving word must have as many code points as the token,
        // must differ from the token's text, and must be equivalent at every index.
        foreach (int position in remaining.Keys) {
            if (position != 0) {
                string word = wordTable.ReadKeyAt(position);
                bool equivalent = true;
                int[] wordPoints = CodePointParser.ToUTF32Array(word);
                if (wordPoints.Length == codePoints.Length && !(word == token.GetText())) {
                    for (int m = 0; m < codePoints.Length; m++) {
                        if (!ResourceData.AreEquivalent(wordPoints[m], codePoints[m])) {
                            equivalent = false;
                            break;
                        }
                    }
                    if (equivalent) {
                        // The value list is read from the stream right after ReadKeyAt, so nothing
                        // may seek the stream in between.
                        matches.Add(new LinkSpan(word, new IntSequence(stream).ToList()));
                    }
                }
            }
        }
        return matches;
    }

    /// <summary>
    /// Lets the value table enumerate words for the token's code points, dropping the token's own
    /// text and any word whose entry has no positive value.
    /// </summary>
    private IList<LinkSpan> FindMatchesByLookup(NamedToken token) {
        List<LinkSpan> matches = new List<LinkSpan>();
        string[] words = valueTable.FindWords(token.GetCodePoints());
        foreach (string word in words) {
            if (!(token.GetText() == word)) {
                IntSequence entry = wordTable.FindEntry(word);
                if (IntSequence.HasPositiveValue(entry)) {
                    matches.Add(new LinkSpan(word, entry.ToList()));
                }
            }
        }
        return matches;
    }

    /// <summary>
    /// Adds or raises scores in the caller's dictionary for words that share enough code points
    /// with the token. A word already present only has its score increased. Words filtered out by
    /// length or by the start and end options are not added.
    /// </summary>
    internal void ScoreCandidates(NamedToken token, Dictionary<string, Score> scores) {
        SearchOptions options = token.GetOptions();
        TaggedCodePoint[] points = CollectCodePoints(token, true);
        List<int>[] postings = CollectPostings(points, options.GetUseVariants(), options.GetUseSemanticVariants());
        Dictionary<int, int> hits = new Dictionary<int, int>();
        List<int> candidates = new List<int>();
        int count = points.Length;
        // About half the point count, with a floor of 1: six points give a threshold of 2, so a
        // word needs 3 hits, while three points give 1.
        int threshold = (count >> 1) - 1;
        if (threshold < 1) {
            threshold = 1;
        }
        for (int k = 0; k < count; k++) {
            // Entries for a code point's second occurrence weigh double, so words repeating a
            // character the query repeats gain faster.
            int weight = points[k].GetFlags() > 0 ? 2 : 1;
            foreach (int position in postings[k]) {
                int hitCount;
                // A first hit stores the weight; later hits add 1, or 2 when weighted. For
                // example, a normal hit then a weighted one gives 1 + 2 = 3.
                if (hits.TryGetValue(position, out hitCount)) {
                    if (weight == 2) {
                        hitCount++;
                    }
                    hits[position] = hitCount = hitCount + 1;
                } else {
                    hits.Add(position, hitCount = weight);
                }
                // A one-point query accepts every position found, since no hit count could pass a
                // threshold meant for several points.
                if (hitCount > threshold || count == 1) {
                    if (!candidates.Contains(position)) {
                        candidates.Add(position);
                    }
                }
            }
        }
        if (candidates.Count == 0) {
            return;
        }
        // The keys are read in position order, and words[w] is paired with candidates[w] to find
        // its hit count.
        candidates.Sort();
        IList<string> words = wordTable.ReadKeys(candidates);
        int queryLength = token.GetCodePoints().Length;
        for (int w = words.Count - 1; w >= 0; w--) {
            string word = words[w];
            Score existing;
            if (scores.TryGetValue(word, out existing)) {
                scores[word] = existing.Increase();
            } else {
                int score = hits[candidates[w]];
                if (word == token.GetText()) {
                    score = 100;
                } else {
                    int[] wordPoints = CodePointParser.ToUTF32Array(word);
                    int wordLength = wordPoints.Length;
                    // A bound of 0 means no limit on that side.
                    if (options.GetMinLength() != 0 && wordLength < options.GetMinLength() || options.GetMaxLength() != 0 && wordLength > options.GetMaxLength()) {
                        continue;
                    }
                    // Matching every query point with equal length earns a 15-point bonus.
                    if (score == queryLength && wordLength == queryLength) {
                        score += 15;
                    }
                    int frontRun = 0;
                    int backRun = 0;
                    int index = 0;
                    int queryBack = queryLength - 1;
                    int wordBack = wordLength - 1;
                    bool rejected = false;
                    // Walks from both ends at once over the shorter length. Each equivalent point
                    // scores 1, and a match at either end scores 3 more. A broken run longer than
                    // 1 adds its length again.
                    while (index < queryLength && index < wordLength) {
                        int queryPoint = token.GetCodePoints()[index];
                        if (ResourceData.AreEquivalent(wordPoints[index], queryPoint)) {
                            score++;
                            frontRun++;
                            if (index == 0) {
                                score += 3;
                            }
                        } else {
                            // With MatchStart set, a differing first point drops the word;
                            // MatchEnd does the same for the last point.
                            if (index == 0 && options.GetMatchStart()) {
                                rejected = true;
                                break;
                            }
                            if (frontRun > 1) {
                                score += frontRun;
                            }
                            frontRun = 0;
                        }
                        queryPoint = token.GetCodePoints()[queryBack];
                        if (ResourceData.AreEquivalent(wordPoints[wordBack], queryPoint)) {
                            score++;
                            backRun++;
                            if (index == 0) {
                                score += 3;
                            }
                        } else {
                            if (index == 0 && options.GetMatchEnd()) {
                                rejected = true;
                                break;
                            }
                            if (backRun > 1) {
                                score += backRun;
                            }
                            backRun = 0;
                        }
                        index++;
                        queryBack--;
                        wordBack--;
                    }
                    if (rejected) {
                        continue;
                    }
                    // Runs still open at the end of the walk are added too.
                    score += frontRun + backRun;
                    // A front run covering the whole word or the whole query makes the word a
                    // prefix match; with equal lengths, the score becomes a flat 99.
                    bool frontComplete = frontRun == wordLength || frontRun == queryLength;
                    if (frontComplete && wordLength == queryLength) {
                        score = 99;
                    } else {
                        if (frontComplete) {
                            // Adds 80% of the length ratio as a percentage. For a 3-point word
                            // against a 4-point query, 3*100/4 = 75, which gives 60.
                            score += (wordLength < queryLength ? wordLength * 100 / queryLength : queryLength * 100 / wordLength) * 4 / 5;
                        }
                        // The suffix bonus applies only to unequal lengths, since the equal-length
                        // case was handled above.
                        if (wordLength != queryLength) {
                            if (backRun == wordLength || backRun == queryLength) {
                                score += (wordLength < queryLength ? wordLength * 100 / queryLength : queryLength * 100 / wordLength) * 4 / 5;
                            }
                        }
                    }
                }
                scores.Add(word, new Score(score));
            }
        }
    }

    /// <summary>
    /// Sorts the code points so equal ones are adjacent and keeps only CJK code points. Each
    /// distinct point appears once; with keepRepeats, a second occurrence adds one entry flagged 1,
    /// and later occurrences are ignored because the last entry is already flagged. For example, A
    /// A A B gives A, flagged A, B.
    /// </summary>
    private static TaggedCodePoint[] CollectCodePoints(NamedToken token, bool keepRepeats) {
        int[] codePoints = token.GetCodePoints();
        int length = codePoints.Length;
        Array.Sort<int>(codePoints);
        TaggedCodePoint[] points = new TaggedCodePoint[length];
        if (length > 0) {
            int previous = -1;
            int last = -1;
            for (int k = 0; k < length; k++) {
                int codePoint = codePoints[k];
                if (BlockCatalog.GetBlock(codePoint) != Dict.UnihanBlock.NoneCjk) {
                    if (codePoint != previous) {
                        previous = codePoint;
                        points[++last] = (TaggedCodePoint)previous;
                    } else if (keepRepeats && points[last].GetFlags() == 0) {
                        points[++last] = new TaggedCodePoint(1, previous);
                    }
                }
            }
            // last becomes the entry count, and the array is trimmed when points were dropped.
            if (++last < length) {
                Array.Resize<TaggedCodePoint>(ref points, last);
            }
        }
        return points;
    }

    /// <summary>
    /// Builds one list per point from its own record, then appends the records of the requested
    /// variants with the same flag, so a flagged point also reads its variants' repeat lists.
    /// Missing records add nothing.
    /// </summary>
    private List<int>[] CollectPostings(TaggedCodePoint[] points, bool useVariants, bool useSemanticVariants) {
        int count = points.Length;
        List<int>[] postings = new List<int>[count];
        IList<int> empty = new int[0];
        CharacterVariant variants = (useVariants ? CharacterVariant.Traditional | CharacterVariant.Simplified : 0) | (useSemanticVariants ? CharacterVariant.Semantic : 0);
        for (int k = 0; k < count; k++) {
            List<int> list = postings[k] = new List<int>(ReadPostings(points[k]) ?? empty);
            if (useVariants || useSemanticVariants) {
                ICollection<int> candidates = ResourceData.GetCandidates(points[k].GetCodePoint(), variants);
                if (candidates != null) {
                    foreach (int candidate in candidates) {
                        if (candidate != points[k].GetCodePoint()) {
                            list.AddRange(ReadPostings(new TaggedCodePoint(points[k].GetFlags(), candidate)) ?? empty);
                        }
                    }
                }
            }
        }
        return postings;
    }

    /// <summary>
    /// Each record holds a sorted list of positions of words containing the code point, followed by
    /// a list of positions of words containing it at least twice. An unflagged point reads the
    /// first list; a flagged one skips it and reads the second. Returns null when the code point
    /// has no record.
    /// </summary>
    private IList<int> ReadPostings(TaggedCodePoint point) {
        IntSequence offset = valueTable.FindValue(point.GetCodePoint());
        if (offset == null) {
            return null;
        }
        stream.Seek(dataOffset, offset.GetValue());
        if (point.GetFlags() == 0) {
            return stream.ReadSortedList();
        }
        stream.ReadSortedList();
        return stream.ReadList();
    }

    /// <summary>
    /// Writes one record per unflagged code point and registers its offset relative to dataOffset
    /// in the value table. Flagged entries are written only as the second half of their base
    /// point's record; AddPostings creates a flagged entry only after the base entry exists.
    /// </summary>
    private void WritePostings(Dictionary<int, List<int>> postings) {
        dataOffset = stream.GetPosition();
        long start = stream.GetPosition();
        // A leading value is written before the first record.
        stream.WriteInt(0, 1);
        foreach (KeyValuePair<int, List<int>> pair in postings) {
            TaggedCodePoint point = TaggedCodePoint.FromPacked(pair.Key);
            if (point.GetFlags() <= 0) {
                valueTable.SetValue(point.GetCodePoint(), (int)(stream.GetPosition() - start));
                pair.Value.Sort();
                stream.WriteSortedList(pair.Value);
                TaggedCodePoint repeated = new TaggedCodePoint(1, point.GetCodePoint());
                List<int> repeatedPositions;
                if (!postings.TryGetValue(repeated.ToPacked(), out repeatedPositions)) {
                    // Without repeats, a packed 0 stands in for the second list, so every record
                    // has both parts.
                    stream.WritePackedInt(0);
                } else {
                    stream.WriteList(repeatedPositions);
                }
            }
        }
        // Logs how many bytes the posting records took.
        Console.WriteLine(StringResolver.ResolveString(1755057999) + (stream.GetPosition() - start));
    }

    /// <summary>
    /// Words with fewer than two code points are not indexed. Each code point in a known block
    /// records the word's position; a position already present for that point goes to the flagged
    /// entry. For example, the word AAB at position 7 gives A {7}, flagged A {7} and B {7}.
    /// </summary>
    private void AddPostings(Dictionary<int, List<int>> postings, int position, string word) {
        int[] codePoints = CodePointParser.ToUTF32Array(word);
        if (codePoints.Length < 2) {
            return;
        }
        foreach (int codePoint in codePoints) {
            int blockIndex = BlockCatalog.GetBlockIndex(codePoint);
            if (blockIndex != -1) {
                TaggedCodePoint point = (TaggedCodePoint)codePoint;
                List<int> positions;
                if (!postings.TryGetValue(point.ToPacked(), out positions)) {
                    positions = new List<int>();
                    positions.Add(position);
                    postings[point.ToPacked()] = positions;
                } else if (!positions.Contains(position)) {
                    positions.Add(position);
                } else {
                    point = new TaggedCodePoint(1, codePoint);
                    if (!postings.TryGetValue(point.ToPacked(), out positions)) {
                        positions = new List<int>();
                        positions.Add(position);
                        postings[point.ToPacked()] = positions;
                    } else if (!positions.Contains(position)) {
                        positions.Add(position);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The word table is saved first, and each entry's value is used as the position that ReadKeyAt
    /// later resolves. The value table is saved last because WritePostings fills in its offsets.
    /// </summary>
    public void Rebuild() {
        wordTable.SetCompressionEnabled(true);
        wordTable.Save();
        Dictionary<int, List<int>> postings = new Dictionary<int, List<int>>();
        foreach (KeyValuePair<string, IntSequence> entry in wordTable.GetEntries()) {
            AddPostings(postings, entry.Value.GetValue(), entry.Key);
        }
        WritePostings(postings);
        valueTable.Save();
    }

    /// <summary>
    /// Stores the two tables and the posting start under the keys that the attribute-list
    /// constructor reads. The stored offset is meaningful only after Rebuild.
    /// </summary>
    void IAttributeWritable.WriteAttributes(IList<AttributeEntry> attributes) {
        AttributeEntry[] entries = new AttributeEntry[3];
        entries[0] = new AttributeEntry(WordTableKey, wordTable);
        entries[1] = new AttributeEntry(ValueTableKey, valueTable);
        entries[2] = new AttributeEntry(DataOffsetKey, dataOffset);
        CollectionHelper.AddRange<AttributeEntry>(attributes, entries);
    }
}
