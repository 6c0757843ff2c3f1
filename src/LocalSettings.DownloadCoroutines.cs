/*
 * Downloads text resources from the server with Unity WWW coroutines: several filter lists, a
 * country string, a date line with an address, and loading text. It also runs timed jobs that
 * refresh the internal filter and warn about outdated versions. Each coroutine is a Boo generator
 * whose enumerator holds a back reference to the LocalSettings and runs a small state machine in
 * MoveNext: the default branch starts the request and yields it, state 2 checks the reply and
 * writes the owner's fields, and state 1 means finished. Most downloads use an int flag on the
 * owner that is 1 while a request is in flight, so a second start ends at once. All of them parse
 * through the shared sTempWWWString scratch field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Boo.Lang;

public partial class LocalSettings : UnityEngine.MonoBehaviour
{
    internal sealed partial class GetCleanFilterCoroutine : GenericGenerator<UnityEngine.WWW>
    {
        internal sealed partial class Enumerator : GenericGeneratorEnumerator<UnityEngine.WWW>, System.Collections.IEnumerator
        {
            // Owner field and constructor completed as the sibling generators have them.
            internal LocalSettings self;
            public Enumerator(LocalSettings self_)
            {
                self = self_;
            }
            /// <summary>
            /// Each resume from Unity is a fresh MoveNext call, and _state records where the last
            /// call stopped. The first call falls into the default branch and starts the download.
            /// The call after the download finishes lands in case 2 to parse it. Falling out of the
            /// switch marks the generator finished.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    // State 1 is set by Yield(1, null) below, so any MoveNext after completion
                    // returns false at once.
                    case 1:
                        return false;
                    case 2:
                        // A transport error skips all parsing and leaves sCleanFilter at its old
                        // value; only the flag reset below still runs, and no file name is added
                        // to sBrokenFilter.
                        if (self.wwwCleanFilter.error == null)
                        {
                            self.sTempWWWString = self.wwwCleanFilter.data.ToString();
                            // The HTML test ignores case because of ToLower, but the "#end" test
                            // does not: a body that ends in "#END" is rejected. A rejected clean
                            // filter is not recorded in sBrokenFilter.
                            if (!self.sTempWWWString.ToLower().Contains("<html>") && self.sTempWWWString.Contains("#end"))
                            {
                                self.sCleanFilter = self.sTempWWWString;
                            }
                        }
                        // The flag is cleared on success and failure alike, so a later start can
                        // fetch again.
                        self.ifnGetCleanFilterState = 0;
                        break;
                    default:
                        // While the flag is 1, another run of this coroutine is in flight; this
                        // run skips the request and just finishes.
                        if (self.ifnGetCleanFilterState == 0)
                        {
                            self.ifnGetCleanFilterState = 1;
                            // The URL is built from sDomain, and the value from fnRandom is
                            // appended after "?".
                            self.wwwCleanFilter = new UnityEngine.WWW("http://" + self.sDomain + "/filters/clean_filter.txt?" + self.fnRandom());
                            // Yielding the WWW makes Unity resume this coroutine once the download
                            // has finished; state 2 sends that resume to the parsing branch.
                            return Yield(2, self.wwwCleanFilter);
                        }
                        break;
                }
                // Yield(1, null) sets the finished state before returning false, so repeated
                // MoveNext calls stay in case 1.
                Yield(1, null);
                return false;
            }
        }
    
        // Owner field, constructor and GetEnumerator completed as the sibling generators have them.
        internal LocalSettings self;
        public GetCleanFilterCoroutine(LocalSettings self_)
        {
            self = self_;
        }
        /// <summary>
        /// A new Enumerator is created on every call, so each enumeration of the generator starts
        /// again from the default branch with the same owner.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.WWW> GetEnumerator()
        {
            return new Enumerator(self);
        }
    }


    /// <summary>
    /// Fetches the SFX filter. Any body that is not an HTML page is accepted, lowercased, and
    /// marked loaded through bSFXFilter.
    /// </summary>
    [System.Serializable()]
    internal sealed class GetSFXFilterCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WWW>
    {
        [System.Serializable()]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WWW>, System.Collections.IEnumerator
        {
            internal UnityScript.Lang.Array lines;
            internal LocalSettings owner;
            public Enumerator(LocalSettings self_)
            {
                owner = self_;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // On a transport error, sSFXFilter and bSFXFilter keep their old values.
                        if (owner.wwwSFXFilter.error == null)
                        {
                            owner.sTempWWWString = string.Empty;
                            owner.sTempWWWString = owner.wwwSFXFilter.data.ToString();
                            if (UnityEngine.Application.isEditor)
                            {
                                // The raw reply is logged only when running in the editor.
                                UnityEngine.Debug.Log("wwwSFXFilter.data: " + owner.sTempWWWString);
                            }
                            // No "#end" marker is required here, so an empty body passes this
                            // check, becomes an empty sSFXFilter, and still sets bSFXFilter.
                            if (!owner.sTempWWWString.ToLower().Contains("<html>"))
                            {
                                // The filter is stored lowercased; code matching against it must
                                // lowercase its input too.
                                owner.sSFXFilter = owner.sTempWWWString.ToLower();
                                owner.bSFXFilter = true;
                            }
                            else
                            {
                                if (UnityEngine.Application.isEditor)
                                {
                                    UnityEngine.Debug.Log("fnGetSFXFilter: error");
                                }
                                // Failures append with a leading space and are never deduplicated:
                                // two rejected fetches leave " filter.txt filter.txt" added to
                                // sBrokenFilter.
                                owner.sBrokenFilter = owner.sBrokenFilter + " filter.txt";
                            }
                        }
                        owner.ifnGetSFXFilterState = 0;
                        break;
                    default:
                        if (owner.ifnGetSFXFilterState == 0)
                        {
                            owner.ifnGetSFXFilterState = 1;
                            // Unlike the sDomain-based downloads, this URL uses a fixed host; only
                            // the fnRandom value changes between requests.
                            owner.wwwSFXFilter = new UnityEngine.WWW("http://content.example/filters/filter.txt?" + owner.fnRandom());
                            return Yield(2, owner.wwwSFXFilter);
                        }
                        break;
                }
                Yield(1, null);
                return false;
            }
        }

        internal LocalSettings owner;
        public GetSFXFilterCoroutine(LocalSettings self_)
        {
            owner = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WWW> GetEnumerator()
        {
            return new Enumerator(owner);
        }
    }

    /// <summary>
    /// Generator for the internal filter. It is started both directly and from the timed refresh in
    /// TimedInternalFilterProcessCoroutine.
    /// </summary>
    [System.Serializable()]
    internal sealed class GetInternalFilterCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WWW>
    {
        /// <summary>
        /// Fetches the internal filter. An accepted reply is stored, split into lines, and
        /// processed at once.
        /// </summary>
        [System.Serializable()]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WWW>, System.Collections.IEnumerator
        {
            internal LocalSettings owner;
            public Enumerator(LocalSettings self_)
            {
                owner = self_;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // A transport error leaves bInternalFilter and aInternalFilter untouched
                        // and adds nothing to sBrokenFilter.
                        if (owner.wwwInternalFilter.error == null)
                        {
                            owner.sTempWWWString = string.Empty;
                            owner.sTempWWWString = owner.wwwInternalFilter.data.ToString();
                            if (UnityEngine.Application.isEditor)
                            {
                                UnityEngine.Debug.Log("wwwInternalFilter.data: " + owner.sTempWWWString);
                            }
                            // Acceptance depends on the case-sensitive text "banned.html"
                            // appearing anywhere in the reply. No HTML or "#end" check is made.
                            if (owner.sTempWWWString.Contains("banned.html"))
                            {
                                owner.sInternalFilter = owner.sTempWWWString;
                                owner.bInternalFilter = true;
                                // The old list is cleared only after the reply has passed the
                                // check above, so a rejected fetch keeps the previous lines.
                                owner.aInternalFilter.Clear();
                                // StringSplitOptions.None keeps empty lines. With CRLF line ends,
                                // each line keeps its trailing "\r": "a\r\nb" gives "a\r" and "b".
                                owner.aInternalFilter = owner.sInternalFilter.Split(new string[] { "\n" }, StringSplitOptions.None);
                                // fnProcessInternalFilter is called only after aInternalFilter
                                // holds the new lines.
                                owner.fnProcessInternalFilter();
                            }
                            else
                            {
                                if (UnityEngine.Application.isEditor)
                                {
                                    UnityEngine.Debug.Log("fnGetInternalFilter: error");
                                }
                                // Rejected replies are recorded in sBrokenFilter with a leading
                                // space, the same way the SFX filter does it.
                                owner.sBrokenFilter = owner.sBrokenFilter + " internal_filter.txt";
                            }
                        }
                        owner.ifnGetInternalFilterState = 0;
                        break;
                    default:
                        if (owner.ifnGetInternalFilterState == 0)
                        {
                            owner.ifnGetInternalFilterState = 1;
                            // Like the SFX filter, this request uses a fixed host rather than
                            // sDomain.
                            owner.wwwInternalFilter = new UnityEngine.WWW("http://content.example/filters/internal_filter.txt?" + owner.fnRandom());
                            return Yield(2, owner.wwwInternalFilter);
                        }
                        break;
                }
                Yield(1, null);
                return false;
            }
        }

        internal LocalSettings owner;
        public GetInternalFilterCoroutine(LocalSettings self_)
        {
            owner = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WWW> GetEnumerator()
        {
            return new Enumerator(owner);
        }
    }

    /// <summary>
    /// Starts an internal filter download, then holds its own flag for ten minutes.
    /// </summary>
    [System.Serializable()]
    internal sealed class TimedInternalFilterProcessCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        [System.Serializable()]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal LocalSettings owner;
            public Enumerator(LocalSettings self_)
            {
                owner = self_;
            }
            /// <summary>
            /// This enumerator starts one download, waits, clears its flag and finishes. It does
            /// not loop by itself, so another refresh needs another start.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // The flag is cleared only after the ten-minute wait, so any start during
                        // that window ends at once without fetching.
                        owner.ifnTimedInternalFilterProcessState = 0;
                        break;
                    default:
                        if (owner.ifnTimedInternalFilterProcessState == 0)
                        {
                            owner.ifnTimedInternalFilterProcessState = 1;
                            // fnGetInternalFilter runs as a separate coroutine, so the wait below
                            // starts right away and does not wait for the download. That download
                            // still has its own ifnGetInternalFilterState guard.
                            owner.StartCoroutine_Auto(owner.fnGetInternalFilter());
                            // 60 * 10 gives 600 seconds.
                            return Yield(2, new UnityEngine.WaitForSeconds(60 * 10));
                        }
                        break;
                }
                Yield(1, null);
                return false;
            }
        }

        internal LocalSettings owner;
        public TimedInternalFilterProcessCoroutine(LocalSettings self_)
        {
            owner = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(owner);
        }
    }

    /// <summary>
    /// Fetches the regular filter. It uses the same acceptance test as the clean filter, but
    /// rejections are recorded in sBrokenFilter.
    /// </summary>
    [System.Serializable()]
    internal sealed class GetRegularFilterCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WWW>
    {
        [System.Serializable()]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WWW>, System.Collections.IEnumerator
        {
            internal LocalSettings owner;
            public Enumerator(LocalSettings self_)
            {
                owner = self_;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        if (owner.wwwRegularFilter.error == null)
                        {
                            owner.sTempWWWString = owner.wwwRegularFilter.data.ToString();
                            // To be accepted, the reply must not contain "<html>" in any case and
                            // must contain "#end" exactly. Otherwise sRegularFilter keeps its old
                            // text.
                            if (!owner.sTempWWWString.ToLower().Contains("<html>") && owner.sTempWWWString.Contains("#end"))
                            {
                                owner.sRegularFilter = owner.sTempWWWString;
                            }
                            else
                            {
                                // Only replies that arrived but failed the check reach this line;
                                // transport errors record nothing.
                                owner.sBrokenFilter = owner.sBrokenFilter + " regular_filter.txt";
                            }
                        }
                        owner.ifnGetRegularFilterState = 0;
                        break;
                    default:
                        if (owner.ifnGetRegularFilterState == 0)
                        {
                            owner.ifnGetRegularFilterState = 1;
                            // The URL is built from sDomain with the fnRandom value as the query.
                            owner.wwwRegularFilter = new UnityEngine.WWW("http://" + owner.sDomain + "/filters/regular_filter.txt?" + owner.fnRandom());
                            return Yield(2, owner.wwwRegularFilter);
                        }
                        break;
                }
                Yield(1, null);
                return false;
            }
        }

        internal LocalSettings owner;
        public GetRegularFilterCoroutine(LocalSettings self_)
        {
            owner = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WWW> GetEnumerator()
        {
            return new Enumerator(owner);
        }
    }

    /// <summary>
    /// Fetches the dev filter. It uses the clean filter's acceptance test and logs the outcome in
    /// the editor.
    /// </summary>
    [System.Serializable()]
    internal sealed class GetDevTeamFilterCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WWW>
    {
        [System.Serializable()]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WWW>, System.Collections.IEnumerator
        {
            internal LocalSettings owner;
            public Enumerator(LocalSettings self_)
            {
                owner = self_;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        if (owner.wwwDevTeamFilter.error == null)
                        {
                            owner.sTempWWWString = owner.wwwDevTeamFilter.data.ToString();
                            // A rejected reply is dropped silently: sDevTeamFilter keeps its old
                            // value and sBrokenFilter is not touched.
                            if (!owner.sTempWWWString.ToLower().Contains("<html>") && owner.sTempWWWString.Contains("#end"))
                            {
                                owner.sDevTeamFilter = owner.sTempWWWString;
                            }
                            // The log prints sDevTeamFilter after the check, so after a rejected
                            // reply it shows the previous value.
                            if (UnityEngine.Application.isEditor)
                            {
                                UnityEngine.Debug.Log("sDevTeamFilter: " + owner.sDevTeamFilter);
                            }
                        }
                        owner.ifnGetDevTeamFilterState = 0;
                        break;
                    default:
                        if (owner.ifnGetDevTeamFilterState == 0)
                        {
                            owner.ifnGetDevTeamFilterState = 1;
                            owner.wwwDevTeamFilter = new UnityEngine.WWW("http://" + owner.sDomain + "/filters/dev.txt?" + owner.fnRandom());
                            return Yield(2, owner.wwwDevTeamFilter);
                        }
                        break;
                }
                Yield(1, null);
                return false;
            }
        }

        internal LocalSettings owner;
        public GetDevTeamFilterCoroutine(LocalSettings self_)
        {
            owner = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WWW> GetEnumerator()
        {
            return new Enumerator(owner);
        }
    }

    /// <summary>
    /// Fetches the country text, allowing only a limited number of attempts in total.
    /// </summary>
    [System.Serializable()]
    internal sealed class GetCountryCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WWW>
    {
        [System.Serializable()]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WWW>, System.Collections.IEnumerator
        {
            internal LocalSettings owner;
            public Enumerator(LocalSettings self_)
            {
                owner = self_;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        if (owner.wwwCountry.error == null)
                        {
                            owner.sTempWWWString = owner.wwwCountry.data.ToString();
                            // Any non-empty body without "<html>" is accepted as is; surrounding
                            // whitespace or line breaks are not trimmed.
                            if (!owner.sTempWWWString.ToLower().Contains("<html>") && owner.sTempWWWString != string.Empty)
                            {
                                owner.TheCountry = owner.sTempWWWString.ToString();
                                // bLoadedCountry is set only on acceptance and is never cleared
                                // here, so a later failed fetch does not undo it.
                                owner.bLoadedCountry = true;
                            }
                            if (UnityEngine.Application.isEditor)
                            {
                                UnityEngine.Debug.Log("fnGetCountry: TheCountry: " + owner.TheCountry);
                            }
                        }
                        owner.ifnGetCountryState = 0;
                        break;
                    default:
                        // iMaxGetCountry counts every start that passes the guard, including ones
                        // that end in an error. If it starts at 0, six requests can be made
                        // (counts 0 through 5). After that, every start finishes without a
                        // request.
                        if (owner.ifnGetCountryState == 0 && owner.iMaxGetCountry <= 5)
                        {
                            owner.ifnGetCountryState = 1;
                            owner.iMaxGetCountry++;
                            owner.wwwCountry = new UnityEngine.WWW("http://" + owner.sDomain + "/news/country.php?" + owner.fnRandom());
                            return Yield(2, owner.wwwCountry);
                        }
                        break;
                }
                Yield(1, null);
                return false;
            }
        }

        internal LocalSettings owner;
        public GetCountryCoroutine(LocalSettings self_)
        {
            owner = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WWW> GetEnumerator()
        {
            return new Enumerator(owner);
        }
    }

    /// <summary>
    /// Fetches a space-separated date line, then holds its flag for five more seconds before
    /// finishing.
    /// </summary>
    [System.Serializable()]
    internal sealed class GetDateCoroutine : Boo.Lang.GenericGenerator<object>
    {
        [System.Serializable()]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Kept as an enumerator field because locals do not survive between MoveNext calls.
            /// </summary>
            internal string[] dateParts;
            internal LocalSettings owner;
            public Enumerator(LocalSettings self_)
            {
                owner = self_;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        if (owner.wwwDate.error == null)
                        {
                            owner.sTempWWWString = owner.wwwDate.data.ToString();
                            // sDatePHPLine gets the raw reply before any checks, so it holds even
                            // HTML or malformed text.
                            owner.sDatePHPLine = owner.sTempWWWString;
                            if (UnityEngine.Application.isEditor)
                            {
                                UnityEngine.Debug.Log("fnGetDate: sTempWWWString = " + owner.sTempWWWString);
                            }
                            if (!owner.sTempWWWString.ToLower().Contains("<html>") && owner.sTempWWWString != string.Empty)
                            {
                                // Only replies that contain both "/" and "." are parsed. Any other
                                // non-HTML reply leaves TheDate and myIP as they were.
                                if (owner.sTempWWWString.Contains("/") && owner.sTempWWWString.Contains("."))
                                {
                                    // The reply is split on single spaces with empty entries kept,
                                    // so two spaces in a row produce an empty part and shift the
                                    // later indexes.
                                    dateParts = owner.sTempWWWString.Split(new string[] { " " }, StringSplitOptions.None);
                                    // At least five parts are required; only parts 0 and 1 are
                                    // read here.
                                    if (dateParts.Length >= 5)
                                    {
                                        owner.TheDate = UnityScript.Lang.UnityBuiltins.parseInt(dateParts[0].ToString());
                                        // TheDate holds the parsed value plus TheOffset. In a
                                        // checked context an int overflow throws instead of
                                        // wrapping. Example: "20000" with TheOffset 100 gives
                                        // 20100.
                                        owner.TheDate = checked(owner.TheDate + owner.TheOffset);
                                        // The raw value TheDate - TheOffset must lie between 14523
                                        // and 50523 inclusive. Continuing the example, 20000
                                        // passes because 20000 - 14523 = 5477 is at most 36000.
                                        if (owner.TheDate - owner.TheOffset >= 14523 && owner.TheDate - owner.TheOffset - 14523 <= 36000)
                                        {
                                            owner.bLoadedNewDate = true;
                                        }
                                        else
                                        {
                                            // An out-of-range value resets TheDate to TheOffset,
                                            // which makes the raw value 0.
                                            owner.TheDate = owner.TheOffset;
                                        }
                                        // The second part is stored as myIP only if it contains a
                                        // "."; otherwise TheDate is reset to TheOffset.
                                        if (dateParts[1].Contains("."))
                                        {
                                            owner.myIP = dateParts[1];
                                        }
                                        else
                                        {
                                            owner.TheDate = owner.TheOffset;
                                        }
                                    }
                                    else
                                    {
                                        // With fewer than five parts, TheDate is reset to
                                        // TheOffset as well.
                                        owner.TheDate = owner.TheOffset;
                                    }
                                }
                            }
                            if (UnityEngine.Application.isEditor)
                            {
                                // The editor log prints the raw value without the offset, so 0
                                // means a reset.
                                UnityEngine.Debug.Log("fnGetDate: TheDate: " + (owner.TheDate - owner.TheOffset).ToString());
                            }
                        }
                        // The five-second wait runs even after a transport error. The flag stays 1
                        // during it, so starts in that window end at once.
                        return Yield(3, new UnityEngine.WaitForSeconds(5));
                    case 3:
                        owner.ifnGetDateState = 0;
                        break;
                    default:
                        // The attempt limit works like the country request: each start that passes
                        // the guard increments iMaxGetDate, and none are made once it is above 5.
                        if (owner.ifnGetDateState == 0 && owner.iMaxGetDate <= 5)
                        {
                            owner.ifnGetDateState = 1;
                            owner.iMaxGetDate++;
                            owner.wwwDate = new UnityEngine.WWW("http://" + owner.sDomain + "/filters/date.php?" + owner.fnRandom());
                            return Yield(2, owner.wwwDate);
                        }
                        break;
                }
                Yield(1, null);
                return false;
            }
        }

        internal LocalSettings owner;
        public GetDateCoroutine(LocalSettings self_)
        {
            owner = self_;
        }
        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new Enumerator(owner);
        }
    }

    /// <summary>
    /// Downloads loading text named after gameName. There is no in-flight flag and no attempt
    /// limit.
    /// </summary>
    [System.Serializable()]
    internal sealed class LoadingTextCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WWW>
    {
        [System.Serializable()]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WWW>, System.Collections.IEnumerator
        {
            internal LocalSettings owner;
            public Enumerator(LocalSettings self_)
            {
                owner = self_;
            }
            /// <summary>
            /// Without a guard, each start makes its own request, and concurrent runs all write
            /// TheLoadingTextTemp and TheLoadingText. The last reply to finish wins.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // On a transport error, TheLoadingText keeps its previous value.
                        if (owner.wwwLoadingText.error == null)
                        {
                            owner.TheLoadingTextTemp = owner.wwwLoadingText.data.ToString();
                            // Only HTML is rejected, so an empty reply clears TheLoadingText.
                            if (!owner.TheLoadingTextTemp.ToLower().Contains("<html>"))
                            {
                                owner.TheLoadingText = owner.TheLoadingTextTemp;
                            }
                        }
                        // This generator has no flag to reset, so it finishes straight after
                        // parsing.
                        Yield(1, null);
                        return false;
                    default:
                        // The file name is gameName plus ".txt" under the news path on sDomain.
                        owner.wwwLoadingText = new UnityEngine.WWW("http://" + owner.sDomain + "/news/" + owner.gameName + ".txt?" + owner.fnRandom());
                        return Yield(2, owner.wwwLoadingText);
                }
            }
        }

        internal LocalSettings owner;
        public LoadingTextCoroutine(LocalSettings self_)
        {
            owner = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WWW> GetEnumerator()
        {
            return new Enumerator(owner);
        }
    }

    /// <summary>
    /// Fetches the unknown-team filter with the clean filter's test, stores it lowercased, and
    /// records rejections.
    /// </summary>
    [System.Serializable()]
    internal sealed class GetUnknownTeamFilterCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WWW>
    {
        [System.Serializable()]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WWW>, System.Collections.IEnumerator
        {
            internal LocalSettings owner;
            public Enumerator(LocalSettings self_)
            {
                owner = self_;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        if (owner.wwwUnknownTeamFilter.error == null)
                        {
                            owner.sTempWWWString = owner.wwwUnknownTeamFilter.data.ToString();
                            // The "#end" test runs on the original text, before lowercasing, so
                            // "#END" is rejected even though the stored copy is lowercased.
                            if (!owner.sTempWWWString.ToLower().Contains("<html>") && owner.sTempWWWString.Contains("#end"))
                            {
                                owner.sUnknownTeamFilter = owner.sTempWWWString.ToLower();
                            }
                            else
                            {
                                // Rejections append " unknown.txt" to sBrokenFilter, the same way
                                // the other recorded filters do.
                                owner.sBrokenFilter = owner.sBrokenFilter + " unknown.txt";
                            }
                            if (UnityEngine.Application.isEditor)
                            {
                                // This log shows the previous value when the reply was rejected.
                                UnityEngine.Debug.Log("sUnknownTeamFilter: " + owner.sUnknownTeamFilter);
                            }
                        }
                        owner.ifnGetUnknownTeamFilterState = 0;
                        break;
                    default:
                        if (owner.ifnGetUnknownTeamFilterState == 0)
                        {
                            owner.ifnGetUnknownTeamFilterState = 1;
                            owner.wwwUnknownTeamFilter = new UnityEngine.WWW("http://" + owner.sDomain + "/filters/unknown.txt?" + owner.fnRandom());
                            return Yield(2, owner.wwwUnknownTeamFilter);
                        }
                        break;
                }
                Yield(1, null);
                return false;
            }
        }

        internal LocalSettings owner;
        public GetUnknownTeamFilterCoroutine(LocalSettings self_)
        {
            owner = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WWW> GetEnumerator()
        {
            return new Enumerator(owner);
        }
    }

    /// <summary>
    /// Compares the local version with the server's version, shows a message if the local one is
    /// older, and then holds its flag for twenty minutes.
    /// </summary>
    [System.Serializable()]
    internal sealed class CheckVersionCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        [System.Serializable()]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal LocalSettings owner;
            public Enumerator(LocalSettings self_)
            {
                owner = self_;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // Reached after the twenty-minute wait; clearing the flag allows the next
                        // check.
                        owner.iCheckVersionState = 0;
                        break;
                    default:
                        if (owner.iCheckVersionState == 0)
                        {
                            owner.iCheckVersionState = 1;
                            // A warning needs all of these: the server version is known (not
                            // "nil"), this is not a dev build, the server string neither contains
                            // the local short version nor "pi", and the local number parses lower.
                            // Example: local "1.2" against server "1.3" warns. Against server
                            // "1.25", the containment test matches "1.2", so no warning is shown.
                            if (owner.sIPServerVersion != "nil" && owner.sVersionShort != "dev" && !owner.bDevVersion && !owner.sIPServerVersion.Contains(owner.sVersionShort) && !owner.sIPServerVersion.Contains("pi") && UnityScript.Lang.UnityBuiltins.parseFloat(owner.sVersionShort) < UnityScript.Lang.UnityBuiltins.parseFloat(owner.sIPServerVersion))
                            {
                                // bKong selects which wording of the message is shown; both are
                                // passed to fnMessageBox.
                                if (owner.bKong)
                                {
                                    owner.fnMessageBox("This version of the game is outdated and is not compatible with the newest public servers. Restart your browser to obtain the latest free update.");
                                }
                                else
                                {
                                    owner.fnMessageBox("This version of the game is outdated, and is not compatible with the newest public servers. Visit " + owner.sDomain + " to obtain the latest free update.");
                                }
                            }
                            // The flag stays 1 for 1200 seconds after the check, so starts during
                            // that time end at once; the coroutine then finishes rather than
                            // repeating.
                            return Yield(2, new UnityEngine.WaitForSeconds(60 * 20));
                        }
                        break;
                }
                Yield(1, null);
                return false;
            }
        }

        internal LocalSettings owner;
        public CheckVersionCoroutine(LocalSettings self_)
        {
            owner = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(owner);
        }
    }

    [System.Serializable()]
    internal sealed partial class GetIPCoroutine : Boo.Lang.GenericGenerator<object>
    {
        [System.Serializable()]
        internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            /// <summary>
            /// These are enumerator fields rather than locals, so their values survive between the
            /// separate MoveNext calls of the generator.
            /// </summary>
            internal UnityEngine.WWW request;
            internal object replyText;
            internal object replyParts;
            internal LocalSettings self;
            public Enumerator(LocalSettings self_)
            {
                self = self_;
            }
        }

        internal LocalSettings self;
        public GetIPCoroutine(LocalSettings self_)
        {
            self = self_;
        }
        /// <summary>
        /// As with the other generators, each enumeration gets a fresh Enumerator bound to the same
        /// owner.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new Enumerator(self);
        }
    }
}
