/*
 * Proxies for strings, formatting, files, settings, notices and logging. Strings stands for the
 * build's hidden string table, which is not part of this project: it hands back a placeholder
 * made from the number alone, never the text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Obsatia.SDK;

namespace App.Ui
{
    internal class Strings : Proxy
    {
        public static Func<int, string> Instance01 = id => "s_" + id;

        public static string Get(int id) => Instance01(id);
    }

    internal class Holder0562 : Strings { }

    internal class Formatter : Proxy
    {
        public delegate string FormatHandler(ref DefaultInterpolatedStringHandler handler);

        public static FormatHandler ToStringAndClear = (ref DefaultInterpolatedStringHandler h) => h.ToStringAndClear();

        public static string Format(ref DefaultInterpolatedStringHandler h, FormatHandler f) => f(ref h);

        public static string Invoke(ref DefaultInterpolatedStringHandler h, FormatHandler f) => f(ref h);
    }

    internal class Holder071 : Proxy
    {
        public delegate void HandlerAppend(ref DefaultInterpolatedStringHandler handler, string value);

        public static HandlerAppend Instance = (ref DefaultInterpolatedStringHandler h, string s) => h.AppendLiteral(s);
        public static HandlerAppend Shared = (ref DefaultInterpolatedStringHandler h, string s) => h.AppendFormatted(s);

        public static void Invoke(ref DefaultInterpolatedStringHandler h, string s, HandlerAppend f) => f(ref h, s);
    }

    internal class FloatText : Proxy
    {
        public delegate string RefFloatFormat(ref float value, string format);

        public static RefFloatFormat Format = (ref float v, string f) => v.ToString(f);

        public static string Invoke(ref float v, string format, RefFloatFormat f) => f(ref v, format);
    }

    internal class CharText : Proxy
    {
        public delegate string RefCharToString(ref char c);

        public static RefCharToString Convert = (ref char c) => c.ToString();

        public static string Invoke(ref char c, RefCharToString f) => f(ref c);
    }

    internal class FieldAccess : Proxy
    {
        public delegate bool TryReadBool(string text, ref bool value);

        public static TryReadBool Instance01 = (string s, ref bool v) => bool.TryParse(s, out v);

        public static bool TryRead(string text, ref bool value, TryReadBool f) => f(text, ref value);
    }

    internal class Holder0032 : Proxy
    {
        public static Func<string, string, string> Combine = Path.Combine;
        public static Func<string, string, string> Instance02 = string.Concat;
    }

    internal class Concat : Proxy
    {
        public static Func<string, string, string, string> OfThree = string.Concat;
        public static Func<string, string, string, string, string> OfFour = string.Concat;
    }

    internal class Replace : Proxy
    {
        public static Func<object, string, string, string> Text = (s, a, b) => ((string)s).Replace(a, b);
    }

    internal class TextMatch : Proxy
    {
        public static Func<string, string, bool> StartsWith = (s, p) => s.StartsWith(p);
    }

    internal class BoolParser : Proxy
    {
        public static Func<string, string, bool> Second = (s, e) => s.Contains(e);
    }

    internal class Holder0312 : Proxy
    {
        public static Func<object, string> ToLower = s => ((string)s).ToLower();
        public static Func<object, string> Instance02 = s => ((string)s).Trim();
        public static Func<object, string> Instance03 = e => e.ToString();
        public static Func<object, string> Instance08 = w => ((UnityEngine.Networking.UnityWebRequest)w).url;
        public static Func<object, string> WorldName = w => ((VRC.Core.ApiWorld)w).name;
    }

    internal class ValueExtractor : Proxy
    {
        public static Func<object, string> Item01 = o => o.ToString();
        public static Func<object, string> Name = o => ((UnityEngine.Object)o).name;
        public static Func<object, string> PageTitle = p => ((PageHost)p).Title();
        public static Func<object, string> Item08 = c => ((TooltipController)c).Message();
        public static Func<object, string> ItemTitle = i => ((OptionMenu.MenuItem)i).Title;
        public static Func<object, string> ItemDescription = i => ((OptionMenu.MenuItem)i).Description;
        public static Func<object, string> Item18 = u => ((VRC.Core.APIUser)u).id;
        public static Func<object, string> Item19 = u => ((VRC.Core.APIUser)u).rank;
    }

    internal class Holder1042 : Proxy
    {
        public static Func<byte[], string> Instance01 = System.Text.Encoding.UTF8.GetString;
    }

    internal class InstanceHolder08 : Proxy
    {
        public static Func<string, bool> Third = string.IsNullOrEmpty;
        public static Func<string, bool> ProtectedName = ComponentStripper.ContainsProtectedName;
    }

    internal class FileNames : Proxy
    {
        public static Func<string, string> Sanitize = LogExporter.SanitizeFileName;
        public static Func<char[]> InvalidChars = Path.GetInvalidFileNameChars;
    }

    internal class Clock : Proxy
    {
        public static Func<DateTime> Now = () => DateTime.Now;
    }

    internal class Files : Proxy
    {
        public static Func<string, byte[]> ReadBytes = path => File.Exists(path) ? File.ReadAllBytes(path) : null;
        public static Action<string, List<string>> WriteLines = File.WriteAllLines;
    }

    internal class HierarchyPathOf : Proxy
    {
        public static Func<object, string> Object = LogExporter.GetHierarchyPath;
    }

    internal class ConfigLoader : Proxy
    {
        public static Func<LogChannel> Channel = LogChannel.Load;
    }

    internal class FieldLookup : Proxy
    {
        public static Func<LogChannel, string, string> Fourth = (h, k) => h.Read(k);
    }

    internal class SettingWriter : Proxy
    {
        public static Action<LogChannel, string, string> Channel = (h, k, v) => h.Write(k, v);
    }

    internal class ChatWriter : Proxy
    {
        public static Action<string, string, float> Instance01 = Notifier.Show;
    }

    internal class StateHolder024 : Proxy
    {
        public static Action<string, Exception> Current = (message, e) => Logger.Msg(message + Environment.NewLine + e, LType.Error);
    }
}
