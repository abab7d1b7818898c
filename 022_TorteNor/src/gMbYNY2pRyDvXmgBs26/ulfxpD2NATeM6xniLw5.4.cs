/*
 * Builds a new r0cKkX2Ft8tFhJDbhvq that holds the current values of this object's fields as
 * key/value entries spread over three a5J6vb2rWSUCqlSNsCy sections. Each section is created with a
 * name from L3hoFlcqP6 and filled by repeated NafDcWZXfE calls that pass a key, a value string and
 * an empty third argument. Only after all its entries are added is a section attached to the
 * document through E2F8Yd7Xh6().OKDhDA8UJX, and then the local variable is pointed at a fresh
 * section. Most values are plain ToString results. A list, a dictionary, a date and the nC7faY2USq
 * value each get their own string form, and the two flags pick how nC7faY2USq is written.
 */
using System;
namespace gMbYNY2pRyDvXmgBs26
{
    internal sealed partial class ulfxpD2NATeM6xniLw5
    {
        internal sealed partial class X2Dtg625mwPcfXQsWV0
        {
            /// <summary>
            /// Reads fields and returns a new document on every call. asHex takes precedence:
            /// useAlternate is consulted only when asHex is false, so passing (true, true) gives
            /// the same output as (true, false).
            /// </summary>
            public ulfxpD2NATeM6xniLw5.r0cKkX2Ft8tFhJDbhvq GQYssR9v3r(bool asHex, bool useAlternate)
            {
                // A fresh document per call, so two calls never share sections or entries.
                ulfxpD2NATeM6xniLw5.r0cKkX2Ft8tFhJDbhvq document = new ulfxpD2NATeM6xniLw5.r0cKkX2Ft8tFhJDbhvq();
                // The first section; every entry added below up to the first attach lands in this
                // section, in call order.
                ulfxpD2NATeM6xniLw5.a5J6vb2rWSUCqlSNsCy section = new ulfxpD2NATeM6xniLw5.a5J6vb2rWSUCqlSNsCy(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(166566));
                // Each value is produced by calling ToString on a field, so a field holding null
                // would throw NullReferenceException here and abandon the whole document rather
                // than writing an empty value.
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(166602), this.ykBsrws2Yo.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(166664), this.MN4saynfcL.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(166720), this.GGufl48TXe.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(166768), this.d0psqwlrDe.ToString(), "");
                // When the list is empty no entry is added at all, so a reader sees the key
                // missing rather than present with an empty value.
                if (this.O2AsATww77.Count > 0)
                {
                    // Builds one string from all list items; a StringBuilder avoids a new string
                    // per item.
                    System.Text.StringBuilder listBuilder = new System.Text.StringBuilder();
                    for (int i = 0; i < this.O2AsATww77.Count; i++)
                    {
                        // The separator goes before every item except the first, so three items
                        // give item0, sep, item1, sep, item2, with no trailing separator.
                        if (i > 0)
                        {
                            listBuilder.Append(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(166818));
                        }
                        // Two Replace passes run on each item in order, the second acting on the
                        // output of the first, so a result of the first pass that matches the
                        // second pattern is rewritten again.
                        listBuilder.Append(this.O2AsATww77[i].Replace(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(163974), dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(82196)).Replace(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(163980), dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(82202)));
                    }
                    // Joined list is written under a single key once the loop finishes.
                    section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(166842), listBuilder.ToString(), "");
                }
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(166912), this.E4DsM3SUDY.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(166944), this.DX7s52tmlG.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(166984), this.HersbEYvCp.ToString(), "");
                // Trim drops leading and trailing whitespace before writing; the following
                // ToString on a string returns the same text and adds nothing.
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167020), this.LUhsRd7FCX.Trim().ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167040), this.OeSs6lNr8W.Trim().ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167060), this.aD8sBDqmpN.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167088), this.fOpsGsBEKa.ToString(), "");
                // Written with an empty value no matter what state the object is in; the same
                // holds for the next entry.
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167138), "", "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167206), "", "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167286), this.K0VfFB2bve.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167328), this.EPgfYowLUa.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167368), this.SGFsXrl6Xp.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167412), this.aZts3DJonp.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167450), this.HkDsJYRnOH.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167524), this.SI4sE9gOXk.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167574), this.DMMfoBwhYe.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167608), this.VGSsHlOU1B.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167646), this.WsNscMfACi.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167694), this.UcUsTSUISX.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167740), this.mQBs9QeYCC.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167786), this.Bw3fLMlQL2.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167840), this.HC7feEAoMc.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167914), this.w2OfjT6jtP.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(167988), this.VYZszJytyJ.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168024), this.Ew0fZw308a.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168062), this.BC3f2xGQ2y.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168108), this.GavfIVYM3a.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168146), this.uoafgfIh1O.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168182), this.yCPfSqFNGA.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168224), this.CtTfkH2JUO.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168262), this.ExUfN9MVNs.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168306), this.prEf0V0r4H.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168346), this.RSTfxZmIxX.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168392), this.EimfpDx63v.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168424), this.Vfsf8KWav6.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168456), this.nr0fD4VKAV.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168532), this.XlKftoYGI6.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168596), this.ycLfhv0RuF.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168646), this.wOGfsPKknC.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168710), this.dDAffVs2AO.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168774), this.YVSfWMKYnm.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168836), this.BrefdEP20H.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168906), this.uhHfnxHYfH.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(168964), this.ddIfCaQb10.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(169010), this.JksfuSCNe9.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(169078), this.rPIfKQg1pA.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(169158), this.pYTf1VBNgr.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(169254), this.RqPfOdZvya.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(169340), this.ebGfP8Whl3.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(169392), this.Te1s7n66w7.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(169444), this.LMlf4yY3xv.ToString(), "");
                // Both key and value here are constant strings from L3hoFlcqP6, so these two
                // entries never reflect object state.
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(169506), dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(169568), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(169582), dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(169638), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(169650), this.KWJfi6cVot.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(169742), this.v73swZPc1W.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(169812), this.oRRfAI6H8j.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(169866), this.u5jfQNqS9D.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(169892), this.ckkfMxXnVW.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(169932), this.GhnfbjEuAD.ToString(), "");
                // This is the third and last trimmed field in the first section; the rest are
                // written exactly as ToString yields them.
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(169972), this.dYAfV9sqD7.Trim().ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170040), this.aCxfvmaocq.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170090), this.YwifmQLVDI.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170164), this.Ju0fybtZaP.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170224), this.H87frO9e5w.ToString(), "");
                // Exactly one of the three branches below runs, and all three use the key from
                // L3hoFlcqP6(170264), so the section gets one entry for nC7faY2USq in whichever
                // form is chosen.
                if (asHex)
                {
                    // Starts empty, so an empty array writes an empty value.
                    string hexText = "";
                    // DhNpUkPRNk() is called in the loop test and again in the body, so it runs
                    // 2n+1 times for n elements; the loop assumes it returns the same contents
                    // each time.
                    for (int j = 0; j < nC7faY2USq.DhNpUkPRNk().Length; j++)
                    {
                        // Each element is formatted with the format string from L3hoFlcqP6(162314)
                        // and appended with no separator between elements; repeated string
                        // concatenation copies the growing text on every step.
                        hexText += nC7faY2USq.DhNpUkPRNk()[j].ToString(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162314));
                    }
                    section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170264), hexText.ToString(), "");
                }
                else
                {
                    if (useAlternate)
                    {
                        // Alternate form comes from nC7faY2USq.ebMpJX350I() instead of its default
                        // ToString.
                        section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170264), nC7faY2USq.ebMpJX350I(), "");
                    }
                    else
                    {
                        // Default case when neither flag is set.
                        section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170264), nC7faY2USq.ToString(), "");
                    }
                }
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170286), this.dRUfqLoaNO.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170328), this.ulpfRnhAA1.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170356), this.Jg7f6m1PFq.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170390), this.aMAfBeqXe3.ToString(), "");
                // Accumulates every dictionary pair into one flat string; stays empty when the
                // dictionary has no entries.
                string pairs = "";
                // Non-generic IDictionaryEnumerator, so Key and Value are objects and are turned
                // into text with ToString.
                System.Collections.IDictionaryEnumerator enumerator = this.mBbWiJSuDX.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    // Each key and value gets two replacements, and the second one rewrites
                    // occurrences of the very string (from 163142) that is then appended after the
                    // key and after the value as a delimiter. Delimiter text inside keys or values
                    // is therefore changed and cannot be confused with a boundary. Two pairs give
                    // k1 S v1 S k2 S v2 S, including a trailing S.
                    pairs = pairs + enumerator.Key.ToString().Replace(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(123394), dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170428)).Replace(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(163142), dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170444)) + dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(163142) + enumerator.Value.ToString().Replace(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(123394), dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170428)).Replace(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(163142), dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170444)) + dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(163142);
                }
                // This replacement runs over the whole joined text, delimiters included, so it
                // applies after the per-pair escaping and can touch characters the loop
                // introduced.
                pairs = pairs.Replace(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(312), dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170460));
                // Pair order follows the dictionary's enumeration order, which the code does not
                // sort.
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170466), pairs, "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170524), this.SnAWrtkIo1.ToString(), "");
                // First section is attached only now, after all its entries; adding entries to it
                // after this point is not done here.
                document.E2F8Yd7Xh6().OKDhDA8UJX(section);
                // Reassigning the local leaves the first section attached to the document; later
                // calls fill only the new one.
                section = new ulfxpD2NATeM6xniLw5.a5J6vb2rWSUCqlSNsCy(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170588));
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170618), this.NQhfwr2JXC.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170668), this.pwrfXkUHRu.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170718), this.JICfGFX2G6.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170770), this.ze3f7HxfjJ.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170822), this.tp5f3iNWGl.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170884), this.e2aWsrELev.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(170952), this.ApyWfuH8N3.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(171016), this.qnhWWB5Z68.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(171082), this.zoYfJHnfwS.ToString(), "");
                // psHfEP8Iy2 is written here and again under a different key a few lines below, so
                // both entries always carry the same value.
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(171168), this.psHfEP8Iy2.ToString(), "");
                // Literal false, so this entry is always the text "False" regardless of object
                // state.
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(171226), false.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(171270), this.cLhf9JwU0v.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(171308), this.OdjfcmDSHa.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(171346), this.toHfzO3Xos.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(171388), this.GwVWZ1saOS.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(171426), this.psHfEP8Iy2.ToString(), "");
                // The date is built from Year, Month and Day, each formatted with a format string
                // from L3hoFlcqP6, Month and Day sharing one. They are concatenated with no
                // separator, so whether parts have fixed width depends entirely on those format
                // strings.
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(171468), this.hSwfH1jMS7.Year.ToString(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162322)) + this.hSwfH1jMS7.Month.ToString(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162330)) + this.hSwfH1jMS7.Day.ToString(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162330)), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(171528), this.J6JWoslx4H.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(171576), this.PiMW2xy2G1.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(171632), this.OkwWIo1ZSy.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(171706), this.FYFWkb9kRw.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(171750), this.MW2W0rJc5L.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(171794), this.go6Wx1McLc.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(171836), this.K8oWgySw8J.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(171888), this.NatWSWcppC.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(171956), this.menWN6Vb5Y.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(172004), this.RjvWpGlTJW.ToString(), "");
                // Same hSwfH1jMS7 date in the same form as above, written under a second key.
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(172062), this.hSwfH1jMS7.Year.ToString(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162322)) + this.hSwfH1jMS7.Month.ToString(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162330)) + this.hSwfH1jMS7.Day.ToString(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162330)), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(172106), this.X2XW8UYQHK.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(172180), this.CFqfU7cTt4.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(172266), this.EouWKroKKv.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(172328), this.rA1W1Mjfdm.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(172400), this.YIZWV0OXd9.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(172480), this.d0iWmQN2sB.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(172530), this.I9nWyIbbfq.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(172584), this.OXYWOCqVA2.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(172634), this.eCTWPgGMsw.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(172684), this.tUIWYoSxlh.ToString(), "");
                // Same composition as the earlier date entries but from EQWWtJHDvK.
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(172748), this.EQWWtJHDvK.Year.ToString(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162322)) + this.EQWWtJHDvK.Month.ToString(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162330)) + this.EQWWtJHDvK.Day.ToString(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162330)), "");
                // Second section is attached once complete.
                document.E2F8Yd7Xh6().OKDhDA8UJX(section);
                // Third and last section; its entries follow.
                section = new ulfxpD2NATeM6xniLw5.a5J6vb2rWSUCqlSNsCy(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(172798));
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(172816), this.V57WDQjtXj.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(172850), this.PyvWhmq9WI.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(172892), this.gDnWdHC81M.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(172942), this.Y6BWnkikPo.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(172982), this.JuZWCCg819.ToString(), "");
                // Constant empty value, independent of state.
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(173032), "", "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(173104), this.mvKWLOgTkF.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(173156), this.l2FWeWQUUU.ToString(), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(173204), this.RQoWjuWpdm.ToString(), "");
                // These two values go through the static wSHxs128H5QPYmUu9bA.Y7Ex7ijAy7 conversion
                // instead of ToString, so their text form is whatever that method returns.
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(173268), ulfxpD2NATeM6xniLw5.wSHxs128H5QPYmUu9bA.Y7Ex7ijAy7(Nf3WlWsF3n), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(173328), ulfxpD2NATeM6xniLw5.wSHxs128H5QPYmUu9bA.Y7Ex7ijAy7(PSyWu6kMUt), "");
                section.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(173384), this.axmWFI024b.ToString(), "");
                // Third section is attached; the document ends up with the three sections in the
                // order they were built.
                document.E2F8Yd7Xh6().OKDhDA8UJX(section);
                return document;
            }
        }
    }
}
