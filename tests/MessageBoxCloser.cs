using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Mono's WinForms keeps one message queue per thread and is not made for several threads showing
// forms at once, so the tests of this assembly run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelnoNia.Reports.Tests
{
	/// <summary>
	/// Closes the component's message boxes while a test runs, and keeps their texts:
	/// <code>
	/// using (MessageBoxCloser closer = new MessageBoxCloser())
	/// {
	///     report.Report();
	///     Assert.Equal(new[] { "The Datasources collection is empty." }, closer.Texts);
	/// }
	/// </code>
	/// Under Mono a message box is a Form that runs a modal loop on the thread that showed it. The
	/// closer's WinForms Timer belongs to the thread that creates it (the test's), so it ticks
	/// inside that loop; each tick closes every open form captioned "XL Report.NET" (or the
	/// caption given) and records its message.
	/// </summary>
	public sealed class MessageBoxCloser : IDisposable
	{
		public const string ComponentCaption = "XL Report.NET";

		private readonly string caption;
		private readonly Timer timer;
		private readonly List<string> texts = new List<string>();

		public MessageBoxCloser() : this(ComponentCaption)
		{
		}

		public MessageBoxCloser(string caption)
		{
			this.caption = caption;
			timer = new Timer();
			timer.Interval = 20;
			timer.Tick += Tick;
			timer.Start();
		}

		/// <summary>
		/// The messages of the boxes closed so far, in the order they were shown.
		/// </summary>
		public IList<string> Texts
		{
			get { return texts; }
		}

		private void Tick(object sender, EventArgs e)
		{
			List<Form> boxes = new List<Form>();
			foreach (Form form in Application.OpenForms)
				if (form.Text == caption && form.Visible)
					boxes.Add(form);

			foreach (Form box in boxes)
			{
				texts.Add(MessageOf(box));
				box.DialogResult = DialogResult.OK;
				box.Close();
			}
		}

		/// <summary>
		/// Mono's message box form keeps its message in the private field msgbox_text.
		/// </summary>
		private static string MessageOf(Form box)
		{
			FieldInfo field = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			return field != null ? (string)field.GetValue(box) : box.Text;
		}

		public void Dispose()
		{
			timer.Stop();
			timer.Dispose();
		}
	}
}
