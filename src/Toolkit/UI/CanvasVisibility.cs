/*
 * Shows or hides a board object; Show can store a back action, which Back runs only while the
 * board is active.
 */
using System;
using UnityEngine;

namespace Toolkit.UI
{
	public class CanvasVisibility : MonoBehaviour
	{
		public GameObject board;

		private Action back;

		public void Show()
		{
			board.SetActive(true);
		}

		public void Show(Action back)
		{
			this.back = back;
			Show();
		}

		public void Hide()
		{
			board.SetActive(false);
		}

		public void Back()
		{
			if (back != null && board.activeSelf)
			{
				back();
			}
		}
	}
}
