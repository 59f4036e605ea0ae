// Stand-in for Mono.Android's Android.Text: text-change event args, editable/spanned text (plain strings), Html.FromHtml (tags stripped), input types and the length filter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Java.Lang;

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    public interface ISpanned : ICharSequence
    {
    }

    public interface IEditable : ISpanned
    {
    }

    // Plain text holder used for spanned/editable text: no spans are kept.
    public class SpannableStringBuilder : Java.Lang.Object, IEditable
    {
        /// <summary>
        /// Android's builder is mutable; this one has no append, insert or replace.
        /// </summary>
        readonly string text;

        public SpannableStringBuilder(string text) { this.text = text ?? ""; }

        public int Length() => text.Length;

        public override string ToString() => text;
        public IEnumerator<char> GetEnumerator() => text.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class Html
    {
        // Turns the HTML into its plain text: <br> and block ends become line breaks, other tags are dropped, entities decoded.
        public static ISpanned FromHtml(string source)
        {
            var text = Regex.Replace(source ?? "", @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</(p|div|h[1-6]|li)>", "\n\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]+>", "");
            text = WebUtility.HtmlDecode(text).Replace('\u00a0', ' ');
            return new SpannableStringBuilder(text.TrimEnd('\n'));
        }
    }

    [Flags]
    public enum InputTypes
    {
        ClassText = 1,
        ClassNumber = 2,
        TextFlagCapWords = 8192,
    }

    public enum JustificationMode
    {
        InterWord = 1,
    }

    public interface IInputFilter : Android.Runtime.IJavaObject
    {
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    // Keeps the text at most Max characters long, as android.text.InputFilter.LengthFilter does.
    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max) { Max = max; }

        public int Max { get; }

        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            int keep = Max - (dest.Length() - (dend - dstart));
            if (keep <= 0)
            {
                return new Java.Lang.String("");
            }
            if (keep >= end - start)
            {
                return null;
            }
            // Android drops a high surrogate left last, so a pair is never cut in half; this one
            // may cut it.
            return new Java.Lang.String(source.ToString().Substring(start, keep));
        }
    }
}
