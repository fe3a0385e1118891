/*
 * The dispatch base of the proxy classes: each proxy declares only delegate fields, and a call
 * such as Holder0142.Invoke(a, b, Holder0142.Instance05) runs the delegate passed last with the
 * arguments before it. Each method name has the overloads its callers use, by argument count,
 * with or without a result.
 */
using System;

namespace App.Ui
{
    internal abstract class Proxy
    {
        internal static void Invoke(Action f) => f();
        internal static TR Invoke<TR>(Func<TR> f) => f();
        internal static void Invoke<T1>(T1 a1, Action<T1> f) => f(a1);
        internal static TR Invoke<T1, TR>(T1 a1, Func<T1, TR> f) => f(a1);
        internal static void Invoke<T1, T2>(T1 a1, T2 a2, Action<T1, T2> f) => f(a1, a2);
        internal static TR Invoke<T1, T2, TR>(T1 a1, T2 a2, Func<T1, T2, TR> f) => f(a1, a2);
        internal static void Invoke<T1, T2, T3>(T1 a1, T2 a2, T3 a3, Action<T1, T2, T3> f) => f(a1, a2, a3);
        internal static TR Invoke<T1, T2, T3, TR>(T1 a1, T2 a2, T3 a3, Func<T1, T2, T3, TR> f) => f(a1, a2, a3);
        internal static void Invoke<T1, T2, T3, T4>(T1 a1, T2 a2, T3 a3, T4 a4, Action<T1, T2, T3, T4> f) => f(a1, a2, a3, a4);
        internal static TR Invoke<T1, T2, T3, T4, TR>(T1 a1, T2 a2, T3 a3, T4 a4, Func<T1, T2, T3, T4, TR> f) => f(a1, a2, a3, a4);
        internal static TR Invoke<T1, T2, T3, T4, T5, TR>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, Func<T1, T2, T3, T4, T5, TR> f) => f(a1, a2, a3, a4, a5);
        internal static TR Invoke<T1, T2, T3, T4, T5, T6, T7, T8, TR>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7, T8 a8, Func<T1, T2, T3, T4, T5, T6, T7, T8, TR> f) => f(a1, a2, a3, a4, a5, a6, a7, a8);

        internal static TR Call<T1, TR>(T1 a1, Func<T1, TR> f) => f(a1);
        internal static void Call<T1, T2>(T1 a1, T2 a2, Action<T1, T2> f) => f(a1, a2);
        internal static TR Call<T1, T2, TR>(T1 a1, T2 a2, Func<T1, T2, TR> f) => f(a1, a2);

        internal static TR Get<T1, TR>(T1 a1, Func<T1, TR> f) => f(a1);

        internal static TR Read<T1, T2, TR>(T1 a1, T2 a2, Func<T1, T2, TR> f) => f(a1, a2);

        internal static void Write<T1, T2, T3>(T1 a1, T2 a2, T3 a3, Action<T1, T2, T3> f) => f(a1, a2, a3);

        internal static void Send<T1, T2, T3>(T1 a1, T2 a2, T3 a3, Action<T1, T2, T3> f) => f(a1, a2, a3);

        internal static void Run(Action f) => f();

        internal static TR Load<TR>(Func<TR> f) => f();
    }
}
