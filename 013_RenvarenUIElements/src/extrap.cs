/*
 * Declares internal two-argument Func and parameterless Action delegate types.
 */
using System;

namespace Renvaren.UIElements
{
	internal delegate TResult Func<T1, T2, TResult>(T1 arg1, T2 arg2);
	internal delegate void Action();
}
