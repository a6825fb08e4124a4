using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace FSQReporting.Tests
{
	/// <summary>
	/// Answers the modal dialogs that the code under test opens, as a user would: a timer on the UI
	/// thread finds each new modal form, records "caption: text" (the text of Mono's MessageBox is
	/// in its msgbox_text field) and hands the form to the answer, whose result closes it.
	/// DialogResult.None leaves the form open, for an answer that works the form itself.
	/// </summary>
	public sealed class Dialogs : IDisposable
	{
		public readonly List<string> Seen = new List<string>();
		private readonly Func<Form, DialogResult> m_fAnswer;
		private readonly HashSet<Form> m_oHandled = new HashSet<Form>();
		private readonly Timer m_oTimer = new Timer();

		public Dialogs(Func<Form, DialogResult> fAnswer)
		{
			m_fAnswer = fAnswer;
			m_oTimer.Interval = 50;
			m_oTimer.Tick += delegate { Answer(); };
			m_oTimer.Start();
		}

		/// <summary>
		/// Answers every dialog with the same result.
		/// </summary>
		public Dialogs(DialogResult eResult) : this(f => eResult) {}

		public static string TextOf(Form f)
		{
			FieldInfo oField = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			return f.Text + ": " + (oField != null ? (string)oField.GetValue(f) : "");
		}

		private void Answer()
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
			{
				if (!f.Modal || !f.Visible || m_oHandled.Contains(f))
				{
					continue;
				}
				m_oHandled.Add(f);
				Seen.Add(TextOf(f));
				DialogResult eResult = m_fAnswer(f);
				if (eResult != DialogResult.None)
				{
					f.DialogResult = eResult;
				}
			}
		}

		public void Dispose()
		{
			m_oTimer.Dispose();
		}
	}
}
