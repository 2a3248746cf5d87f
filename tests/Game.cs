using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

// The forms share the working folder's history and high-score files, and DictionaryIterator's data.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Wordle.Tests
{
	/// <summary>
	/// Reaches the forms' own members, writes dictionaries and starts a BoggleForm on them.
	/// </summary>
	static class Game
	{
		public const string Prefs = "USERS\n1\nAnn\nSELECTEDUSER\nAnn\n";
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static object Get(object o, string name)
		{
			return o.GetType().GetField(name, Any).GetValue(o);
		}

		public static void Set(object o, string name, object value)
		{
			o.GetType().GetField(name, Any).SetValue(o, value);
		}

		public static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, Any).Invoke(o, args);
		}

		/// <summary>
		/// Writes sorted words as DictionaryIterator's prefix records.
		/// </summary>
		public static string Dictionary(params string[] words)
		{
			MemoryStream records = new MemoryStream();
			string previous = "";
			foreach (string w in words)
			{
				int kept = 0;
				while (kept < previous.Length && previous[kept] == w[kept]) kept++;
				records.WriteByte((byte)kept);
				byte[] rest = Encoding.ASCII.GetBytes(w.Substring(kept, w.Length - kept - 1) + char.ToUpper(w[w.Length - 1]));
				records.Write(rest, 0, rest.Length);
				previous = w;
			}
			string path = Path.GetTempFileName();
			File.WriteAllBytes(path, records.ToArray());
			return path;
		}

		public static ArrayList Words(string path)
		{
			DictionaryIterator.Setup(path);
			DictionaryIterator di = new DictionaryIterator();
			byte[] word = new byte[128];
			int length;
			ArrayList words = new ArrayList();
			while (di.Next(ref word, out length))
				words.Add(Encoding.ASCII.GetString(word, 0, length));
			return words;
		}

		public static BoggleForm Form(string prefs, params string[] words)
		{
			BoggleForm.DICTIONARYPATH = Dictionary(words);
			BoggleForm.PREFSPATH = Path.GetTempFileName();
			File.WriteAllText(BoggleForm.PREFSPATH, prefs);
			BoggleForm form = new BoggleForm();
			IntPtr handle = form.Handle; // SearchForSolutions reports progress through Invoke
			return form;
		}

		/// <summary>
		/// A Wordle round (minimum length 4) on this grid, letters[x, y]:
		/// Qu I  T S
		/// A  Th E N
		/// C  O  R D
		/// Z  Z  Z Z
		/// </summary>
		public static BoggleRound Round()
		{
			string[] rows = { "Qu I T S", "A Th E N", "C O R D", "Z Z Z Z" };
			BoggleRound round = new WordleRound();
			for (int y = 0; y < 4; y++)
				for (int x = 0; x < 4; x++)
					round.letters[x, y] = rows[y].Split(' ')[x];
			return round;
		}

		/// <summary>
		/// Presses at the first (x, y) pixel pair of a 200 x 200 board, moves through the others
		/// and releases at the last.
		/// </summary>
		public static void Trace(BoggleBoard board, params int[] points)
		{
			Call(board, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, points[0], points[1], 0));
			for (int i = 2; i < points.Length; i += 2)
				Call(board, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, points[i], points[i + 1], 0));
			Call(board, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, points[points.Length - 2], points[points.Length - 1], 0));
		}
	}
}
