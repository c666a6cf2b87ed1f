/*
 * Holds web filter settings, a black list and a white list of WebFilterItem entries, and the
 * reactions to a blocked address. Verify decides whether a URL is allowed by checking, in order, a
 * None method, one fixed string from the string table, the caller's WebUrl list, and then the list
 * that Method selects. On denial it writes the reactions to use into its ref flags.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace LorroTra
{
    public class WebFilter
    {
        WebFilterMethod _Method;

        /// <summary>
        /// フィルタの方法
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public WebFilterMethod Method
        {
            get { return _Method; }
            set { _Method = value; }
        }

        bool _PlayBeep;

        /// <summary>
        /// ビープ音を再生するかどうか
        /// </summary>
        public bool PlayBeep
        {
            get { return _PlayBeep; }
            set { _PlayBeep = value; }
        }

        bool _ShowMessage;

        /// <summary>
        /// メッセージ表示するかどうか
        /// </summary>
        public bool ShowMessage
        {
            get { return _ShowMessage; }
            set { _ShowMessage = value; }
        }

        bool _Report;

        /// <summary>
        /// 報告するかどうか
        /// </summary>
        public bool Report
        {
            get { return _Report; }
            set { _Report = value; }
        }

        List<WebFilterItem> _BlackList;

        /// <summary>
        /// ブラックリスト（アクセス拒否する文字列）
        /// </summary>
        public List<WebFilterItem> BlackList
        {
            // Created on first read, so a null assignment yields a new empty list on the next
            // access.
            get { if (_BlackList == null) _BlackList = new List<WebFilterItem>(); return _BlackList; }
            set { _BlackList = value; }
        }

        List<WebFilterItem> _WhiteList;

        /// <summary>
        /// ホワイトリスト（アクセス許可する文字列）
        /// </summary>
        public List<WebFilterItem> WhiteList
        {
            get { if (_WhiteList == null) _WhiteList = new List<WebFilterItem>(); return _WhiteList; }
            set { _WhiteList = value; }
        }

        /// <summary>
        /// 確認メッセージを表示するかどうか
        /// </summary>
        bool _ShowMessageBox;

        /// <summary>
        /// 確認メッセージを表示するかどうか
        /// </summary>
        public bool ShowMessageBox
        {
            get { return _ShowMessageBox; }
            set { _ShowMessageBox = value; }
        }

        WebFilterMessageBoxSettings _MessageBoxSettings;

        /// <summary>
        /// 確認メッセージの設定
        /// </summary>
        public WebFilterMessageBoxSettings MessageBoxSettings
        {
            get { if (_MessageBoxSettings == null) _MessageBoxSettings = new WebFilterMessageBoxSettings(); return _MessageBoxSettings; }
            set { _MessageBoxSettings = value; }
        }

        /// <summary>
        /// 文字列をチェックする
        /// </summary>
        /// <param name="url">文字列</param>
        /// <returns>許可されるか</returns>
        public bool Verify(string url, List<WebUrl> urls, ref bool playBeep, ref bool showMessage, ref bool showMessageBox, ref bool report)
        {
            // The ref flags are written only on a denial; on every allowed path, and on the final
            // fallthrough, they keep the caller's values.
            if (_Method == WebFilterMethod.None) return true;

            // Object.Equals also handles a null url without throwing.
            if (Object.Equals(url, Protection.StringTable.Get(11408)))
            {
                return true;
            }

            // URLチェックは必ず行う
            if (urls != null)
            {
                // A match in the caller's list allows the URL even in black-list mode; a null list
                // skips this step.
                foreach (WebUrl item in urls)
                {
                    if (item.MatchUrl(url)) return true;
                }
            }

            if (_Method == WebFilterMethod.BlackList)
            {
                foreach (WebFilterItem item in BlackList)
                {
                    // The first matching entry decides and its own reaction flags are reported, so
                    // entry order matters when entries differ in flags.
                    if (item.MatchUrl(url))
                    {
                        playBeep = item.PlayBeep;
                        showMessage = item.ShowMessage;
                        report = item.Report;
                        showMessageBox = item.ShowMessageBox;
                        return false;
                    }
                }
                // Black-list mode allows anything no entry matches, and with an empty list it
                // allows every URL.
                return true;
            }
            else if (_Method == WebFilterMethod.WhiteList)
            {
                // URLチェック
                foreach (WebFilterItem item in WhiteList)
                {
                    if (item.MatchUrl(url)) return true;
                }

                // White-list mode denies anything unmatched and reports the filter-wide flags
                // instead of per-entry ones.
                playBeep = this.PlayBeep;
                showMessage = this.ShowMessage;
                showMessageBox = this.ShowMessageBox;
                report = this.Report;
                return false;
            }

            // Any other Method value denies without setting the flags.
            return false;
        }
    }
}
