using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;

namespace Envelomat
{
	public class C_CsvAnalyzer
	{
		/// <summary>
		/// Reads at most maxLinesCount lines of the file and scores them like the text overload.
		/// </summary>
		public static string AutoDetectDelimiter(string filePath, Encoding encoding, int maxLinesCount = 20, string availableDelimiters = "\t,; #$|*=")
		{
			string csvText = ReadTextLines(filePath, encoding, maxLinesCount);

			return AutoDetectDelimiter(csvText, maxLinesCount, availableDelimiters);
		}

		/// <summary>
		/// Scores each candidate by its average share of characters per line and returns the
		/// highest, or null if none occurs or anything fails.
		/// </summary>
		public static string AutoDetectDelimiter(string csvText, int maxLinesCount = 20, string availableDelimiters = "\t,; #$|*=")
		{
			string result = null;

			try
			{
				// Zero means no line limit.
				if (maxLinesCount == 0)
				{
					maxLinesCount = int.MaxValue;
				}
				SortedDictionary<string, double> dTab = new SortedDictionary<string, double>();
				// These counts are never reset, so each line adds to the totals of all lines
				// before it.
				SortedDictionary<string, int> frqLineTab = new SortedDictionary<string, int>();

				var lines = csvText.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);

				int i = 1;
				foreach (string line in lines)
				{
					try
					{
						foreach (char availableDelimiter in line)
						{
							if (availableDelimiters.Contains(availableDelimiter))
							{
								string ad = availableDelimiter.ToString();
								if (frqLineTab.ContainsKey(ad))
								{
									frqLineTab[ad]++;
								}
								else
								{
									frqLineTab.Add(ad, 1);
								}
							}
						}

						int strLength = line.Length;

						foreach (KeyValuePair<string, int> kvp in frqLineTab)
						{
							string key = kvp.Key;
							if (dTab.ContainsKey(key))
							{
								// Running mean: the stored average times (i - 1) gives the earlier
								// total, and the new ratio is then added. With 0.1 after one line
								// and 0.3 on line 2, the result is (0.1 + 0.3) / 2 = 0.2.
								double previousTotal = dTab[key] * (i - 1);
								dTab[key] = (previousTotal + ((double)kvp.Value / (double)strLength)) / i;
							}
							else
							{
								dTab.Add(key, ((double)kvp.Value / (double)strLength));
							}
						}
					}
					catch
					{ }
					finally
					{
						i++;
					}
				}

				SortedDictionary<double, string> dSorted = new SortedDictionary<double, string>();
				foreach (KeyValuePair<string, double> kvp in dTab)
				{
					try
					{
						// Candidates with exactly equal scores throw on Add here, so only the
						// first one in key order is kept.
						dSorted.Add(kvp.Value, kvp.Key);
					}
					catch { }
				}


				if (dSorted.Count > 0)
				{
					// Keys are sorted in ascending order, so the last entry has the highest score.
					KeyValuePair<double, string> best = (dSorted.Last());

					result = best.Value;
				}
			}
			catch
			{ }
			return result;
		}


		public static bool HasQuotes(string filePath, Encoding encoding, char availableQuote = '\"', int maxLinesCount = int.MaxValue)
		{
			string csvText = ReadTextLines(filePath, encoding, maxLinesCount);

			return HasQuotes(csvText, availableQuote, maxLinesCount);
		}


		public static bool HasQuotes(string csvText, char availableQuote = '\"', int maxLinesCount = int.MaxValue)
		{
			bool result = false;

			try
			{
				var lines = csvText.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);

				int qCountPairs = 0;

				int i = 1;
				foreach (string line in lines)
				{
					try
					{
						int qCount = line.Split(availableQuote).Length - 1;

						// A line counts as quoted when it holds at least two quote characters.
						if (qCount >= 2)
						{
							qCountPairs++;
						}

						if (i >= maxLinesCount)
						{
							break;
						}
					}
					catch
					{ }
					finally
					{
						i++;
					}
				}

				// i ends one past the number of lines read, so more than half of (lines + 1) must
				// be quoted. With 4 lines, at least 3 must be quoted.
				if (qCountPairs > (i * 0.5))
				{
					result = true;
				}
			}
			catch
			{ }
			return result;
		}

		public static string ReadTextLines(string fileName, Encoding encoding, int maxLinesCount)
		{
			string result = null;

			// Open the file in a using statement so it's disposed.

			string text = null;
			using (StreamReader reader = new StreamReader(fileName, encoding))
			{
				text = reader.ReadToEnd();
			}
			if (text != null)
			{
				try
				{
					// int.MaxValue returns the whole text. Otherwise only the first lines are
					// kept, each ending in CRLF.
					if (maxLinesCount < int.MaxValue)
					{
						// ... Convert string to array of strings.
						string[] lines = text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
						if (lines.Length > maxLinesCount)
						{
							for (int c = 0; c < maxLinesCount; c++)
							{
								result += lines[c] + "\r\n";
							}
						}
						else
						{
							result = text;
						}
					}
					else
					{
						return text;
					}
				}
				catch
				{ }

			}
			return result;
		}

		public static Encoding DetectEncoding(string filePath, Encoding defaultEncoding)
		{
			Encoding result = defaultEncoding;
			try
			{
				// The reader only detects a byte order mark after its first read, so one line is
				// read before CurrentEncoding is taken. Without a mark the default encoding is
				// returned.
				using (StreamReader sr = new StreamReader(filePath, result, true))
				{
					sr.ReadLine();
					result = sr.CurrentEncoding;
				}
			}
			catch
			{ }
			return result;
		}

		/// <summary>
		/// The writer is not disposed, because that would also close the stream it returns. The
		/// position is reset so the caller reads from the start.
		/// </summary>
		public static Stream StreamFromString(string s, Encoding encoding)
		{
			MemoryStream stream = new MemoryStream();
			StreamWriter writer = new StreamWriter(stream, encoding);
			writer.Write(s);
			writer.Flush();
			stream.Position = 0;
			return stream;
		}

	}
}
