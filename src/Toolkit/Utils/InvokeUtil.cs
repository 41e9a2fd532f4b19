/*
 * Coroutine body: waits the given seconds of scaled time, then runs action.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Toolkit.Utils
{
	public static class InvokeUtil
	{
		public static IEnumerator WaitForSeconds(Action action, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			action();
		}
	}
}
