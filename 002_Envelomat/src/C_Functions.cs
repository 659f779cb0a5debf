/*
 * Persists control positions and settings in the Windows registry under Software\<company>\<entry
 * assembly name>, either machine-wide (HKLM) or per user (HKCU). It also offers typed readers over
 * those values and over DataRow fields, plus grid, colour, random-ID and culture helpers. The
 * registry writers and LoadControlPosition return the caught exception instead of throwing, with
 * null meaning success. The settings readers fall back to a caller default when the key or value
 * is absent. The typed Get*Value readers go through GetValue or GetUserValue and convert the
 * result by its text, so a boxed default takes the same parsing path as a stored value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;


public class C_Functions
{
	/// <summary>
	/// Read once when the type is initialized; it is the second segment of every registry path
	/// built here.
	/// </summary>
	private static string _companyName = Application.CompanyName;
	/// <summary>
	/// One shared generator for GetRandom; each call takes the next bytes from it.
	/// </summary>
	private static Random _random = new Random();

	public enum AppMode 
	{ 
		Notifier,
		Trial,
		Basic, 
		Standard,
		Manager
	}

	private static string GetAppName()
	{
		// Entry assembly file name without its extension, e.g. Tool.exe gives Tool; it names the
		// registry subkey and the Run entry.
		return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
	}

	/// <summary>
	/// Writes Left, Top, Width and Height as integers under HKLM ...\Controls\&lt;control.Name&gt;,
	/// the same key LoadControlPosition reads; returns null or the caught exception.
	/// </summary>
	public static Exception SaveControlPosition(Control control)
	{
		Exception exc = null;
		try
		{
			AppDomain domain = AppDomain.CurrentDomain;
			string appName = GetAppName();

			RegistryKey rk = Registry.LocalMachine.CreateSubKey("Software\\" + _companyName + "\\" + appName + "\\Controls\\" + control.Name);
			rk.SetValue("Left", control.Left);
			rk.SetValue("Top", control.Top);
			rk.SetValue("Width", control.Width);
			rk.SetValue("Height", control.Height);

			rk.Close();
		}
		catch (Exception e)
		{
			exc = e;
		}
		return exc;
	}

	/// <summary>
	/// Restores the bounds saved by SaveControlPosition and clamps the origin to the primary
	/// screen; CreateSubKey makes a first run create an empty key, so every value falls back.
	/// </summary>
	public static Exception LoadControlPosition(Control control)
	{
		Exception exc = null;
		try
		{
			AppDomain domain = AppDomain.CurrentDomain;
			string appName = GetAppName();

			RegistryKey rk = Registry.LocalMachine.CreateSubKey("Software\\" + _companyName + "\\" + appName + "\\Controls\\" + control.Name);
			int x = Screen.PrimaryScreen.Bounds.Width - control.Width;
			// TryParse sets x to 0 on failure, so the right-edge default is assigned again here;
			// e.g. a screen 1920 wide and a control 300 wide give x = 1620.
			if (int.TryParse(Convert.ToString(rk.GetValue("Left")), out x) == false)
				x = Screen.PrimaryScreen.Bounds.Width - control.Width;
			if (x < 0)
				x = 0;
			// A left edge beyond the screen width is pulled back so that the control ends at the
			// right edge.
			if (x > Screen.PrimaryScreen.Bounds.Width)
				x = Screen.PrimaryScreen.Bounds.Width - control.Width;
			control.Left = x;

			int y = 0;
			// A missing or unreadable Top leaves y at 0, the top edge of the screen.
			int.TryParse(Convert.ToString(rk.GetValue("Top")), out y);
			if (y < 0)
				y = 0;
			if (y > Screen.PrimaryScreen.Bounds.Height)
				y = Screen.PrimaryScreen.Bounds.Height - control.Height;
			control.Top = y;

			int width = 0;
			// A missing Width keeps the control's own width.
			if (int.TryParse(Convert.ToString(rk.GetValue("Width")), out width))
				control.Width = width;

			int height = 0;
			// Without a stored Height the control takes the screen height less 40, e.g. 1080 gives
			// 1040.
			if (int.TryParse(Convert.ToString(rk.GetValue("Height")), out height) == false)
				height = Screen.PrimaryScreen.Bounds.Height - 40;
			control.Height = height;

			rk.Close();
		}
		catch (Exception e)
		{
			exc = e;
		}
		return exc;
	}

	/// <summary>
	/// Collects fieldName values from rows whose markedFieldName is 1 anywhere in the table bound
	/// to the grid. It then adds values from the selected rows, or from the current row if none is
	/// selected and applyCurrentRow is set. A row that is both marked and selected contributes its
	/// value twice.
	/// </summary>
	public static List<object> GetSelectedItems(DataGridView dataGridView, string fieldName, bool applyCurrentRow = true, string markedFieldName = null)
	{
		List<object> list = new List<object>();
		try
		{
			if (dataGridView != null)
			{
				// fieldName is lower-cased here, so the column checks and indexers below all use
				// that form.
				if (fieldName != null)
					fieldName = fieldName.ToLower();

				List<DataGridViewRow> rows = new List<DataGridViewRow>();
				if (!string.IsNullOrEmpty(markedFieldName))
				{
					try
					{
						if (dataGridView.Rows.Count > 0)
						{
							// Only the first row is inspected, to reach the DataTable behind the
							// bound rows; its column checks gate the filter.
							DataRowView row = dataGridView.Rows[0].DataBoundItem as DataRowView;
							if (row != null && row.Row.Table.Columns.Contains(fieldName) && row.Row.Table.Columns.Contains(markedFieldName))
							{
								DataTable dataTable = row.Row.Table;
								// The filter text is e.g. marked=1; any error in this block is
								// swallowed and keeps the values gathered so far.
								DataRow[] markedRows = dataTable.Select(string.Format("{0}=1", markedFieldName));
								if (markedRows != null)
								{
									foreach (DataRow markedRow in markedRows)
									{
										list.Add(markedRow[fieldName]);
									}
								}
							}
						}
					}
					catch
					{
					}
				}

				foreach (DataGridViewRow row in dataGridView.SelectedRows)
				{
					rows.Add(row);
				}
				// A count of zero means nothing is selected, so the current row stands in.
				if (applyCurrentRow && rows.Count <= 0 && dataGridView.CurrentRow != null)
				{
					rows.Add(dataGridView.CurrentRow);
				}

				foreach (DataGridViewRow row in rows)
				{
					DataRowView dataView = row.DataBoundItem as DataRowView;
					// Rows not bound to a DataRowView, or whose table lacks the column, are
					// skipped.
					if (dataView != null && dataView.Row.Table.Columns.Contains(fieldName))
					{
						list.Add(dataView[fieldName]);
					}
				}
			}
		}
		catch (Exception)
		{
			throw;
		}
		return list;
	}

	/// <summary>
	/// True when the HKLM Run key holds a value named after the app; any failure yields false.
	/// </summary>
	public static bool GetWindowsStartUp()
	{
		bool autorun = false;
		try
		{
			string appName = GetAppName();
			RegistryKey rkApp = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
			if (rkApp != null)
			{
				object value = rkApp.GetValue(appName);
				autorun = (value != null);
			}
			rkApp.Close();
		}
		catch
		{
		}
		return autorun;
	}

	/// <summary>
	/// First removes earlier Run entries that match the app, then, only if autorun is true, adds
	/// appName pointing at the entry assembly path. Each stage reports its own failure through
	/// C_Exception.ShowException, and the next stage still runs.
	/// </summary>
	public static Exception SetWindowsStartUp(bool autorun)
	{
		Exception exc = null;
		try
		{
			string appName = GetAppName();

			// Opened writable; the outer catch returns any failure from opening or from Close.
			RegistryKey rkApp = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
			//Remove old aplications
			try
			{
				string[] values = rkApp.GetValueNames();

				foreach (string value in values)
				{
					// Every entry whose name contains appName, in any case, is deleted.
					if (value.ToLower().Contains(appName.ToLower()) && rkApp.GetValue(value) != null)
						rkApp.DeleteValue(value);
				}
			}
			catch (Exception ex)
			{
				C_Exception.ShowException(ex, true);
			}

			//add new
			try
			{
				// With autorun false, the cleanup above leaves the app with no Run entry.
				if (autorun)
					rkApp.SetValue(appName, Assembly.GetEntryAssembly().Location);
			}
			catch (Exception ex)
			{
				C_Exception.ShowException(ex, true);
			}

			rkApp.Close();
		}
		catch (Exception e)
		{
			exc = e;
		}
		return exc;
	}

	/// <summary>
	/// Machine-wide setting under HKLM ...\Settings; a null value deletes the name, and any
	/// failure, such as deleting a name that is absent, comes back as the returned exception.
	/// </summary>
	public static Exception SetValue(string valueName, object value)
	{
		Exception exc = null;
		try
		{
			AppDomain domain = AppDomain.CurrentDomain;
			string appName = GetAppName();
			RegistryKey rkApp = Registry.LocalMachine.CreateSubKey("Software\\" + _companyName + "\\" + appName + "\\Settings\\");

			if (value == null)
				rkApp.DeleteValue(valueName);
			else
				rkApp.SetValue(valueName, value);
			rkApp.Close();
		}
		catch (Exception e)
		{
			exc = e;
		}
		return exc;
	}


	/// <summary>
	/// Per-user counterpart of SetValue, writing under HKCU with the same null-deletes rule; read
	/// back by GetUserValue and its typed wrappers.
	/// </summary>
	public static Exception SetUserValue(string valueName, object value)
	{
		Exception exc = null;
		try
		{
			AppDomain domain = AppDomain.CurrentDomain;
			string appName = GetAppName();
			RegistryKey rkApp = Registry.CurrentUser.CreateSubKey("Software\\" + _companyName + "\\" + appName + "\\Settings\\");

			if (value != null)
				rkApp.SetValue(valueName, value);
			else
				rkApp.DeleteValue(valueName);
			rkApp.Close();
		}
		catch (Exception e)
		{
			exc = e;
		}
		return exc;
	}


	public static int GetIntegerValue(string valueName, int defaultValue)
	{
		// defaultValue is passed down, so an absent key or value returns the boxed default; e.g. 5
		// becomes the text 5 and parses back to 5.
		object value = GetValue(valueName, defaultValue);
		if (value != null)
		{
			int result = 0;
			int.TryParse(value.ToString(), out result);
			return result;
		}
		return defaultValue;
	}

	public static bool GetBooleanValue(string valueName, bool defaultValue)
	{
		object value = GetValue(valueName, defaultValue);
		if (value != null)
		{
			// Boolean.Parse accepts True or False in any case.
			return Boolean.Parse(value.ToString());
		}
		return defaultValue;
	}

	/// <summary>
	/// Reads HKLM without creating the key; a missing key, a missing value or any exception yields
	/// defaultValue.
	/// </summary>
	public static object GetValue(string valueName, object defaultValue)
	{
		object value = null;
		try
		{
			AppDomain domain = AppDomain.CurrentDomain;
			string appName = GetAppName();
			RegistryKey rkApp = Registry.LocalMachine.OpenSubKey("Software\\" + _companyName + "\\" + appName + "\\Settings\\");
			if (rkApp != null)
			{
				value = rkApp.GetValue(valueName, defaultValue);
				rkApp.Close();
			}
			else
				value = defaultValue;
		}
		catch (Exception e)
		{
			value = defaultValue;
		}
		return value;
	}

	/// <summary>
	/// Text that will not parse is swallowed, so the result stays defaultValue.
	/// </summary>
	public static bool GetUserValueBoolean(string valueName, bool defaultValue)
	{
		bool result = defaultValue;
		object value = GetUserValue(valueName, defaultValue);
		try
		{
			if (value != null)
			{
				result = Boolean.Parse(value.ToString());
			}
		}
		catch
		{
		}
		return result;
	}

	public static int GetUserValueInteger(string valueName, int defaultValue)
	{
		int result = defaultValue;
		// An absent entry comes back as the boxed default and is parsed back here like stored
		// text.
		object value = GetUserValue(valueName, defaultValue);
		if (value != null)
		{
			int.TryParse(value.ToString(), out result);
		}
		return result;
	}

	public static long GetUserValueLong(string valueName, long defaultValue)
	{
		long result = defaultValue;
		object value = GetUserValue(valueName, defaultValue);
		if (value != null)
		{
			long.TryParse(value.ToString(), out result);
		}
		return result;
	}

	public static double GetUserValueDouble(string valueName, double defaultValue)
	{
		double result = defaultValue;
		object value = GetUserValue(valueName, defaultValue);
		if (value != null)
		{
			double.TryParse(value.ToString(), out result);
		}
		return result;
	}

	/// <summary>
	/// Any stored type is returned by its ToString text.
	/// </summary>
	public static string GetUserValueString(string valueName, string defaultValue)
	{
		string result = defaultValue;
		object value = GetUserValue(valueName, defaultValue);
		if (value != null)
		{
			result = value.ToString();
		}
		return result;
	}

	/// <summary>Vráti pole textov z adresa.nastavení</summary>
	/// <param name="valueName">Názov adresa.nastavení</param>
	/// <param name="defaultValue">Default hodnota ak neexistuje adresa.nastavení</param>
	/// <param name="separator">Oddeľovač textov v poli</param>
	/// <returns>Pole textov z adresa.nastavení</returns>
	public static string[] GetUserValueStrings(string valueName, string defaultValue, string separator = ";")
	{
		// The default is split first, so it is what comes back when no entry exists; e.g. a;b with
		// separator ; gives [a, b], and an empty string gives one empty element.
		string[] result = defaultValue.Split(new string[] { separator }, StringSplitOptions.None);
		object value = GetUserValue(valueName, defaultValue);
		if (value != null)
		{
			result = value.ToString().Split(new string[] { separator }, StringSplitOptions.None);
		}
		return result;
	}

	/// <summary>
	/// Per-user mirror of GetValue that reads HKCU; returns defaultValue for a missing key, a
	/// missing name or any failure.
	/// </summary>
	public static object GetUserValue(string valueName, object defaultValue)
	{
		object value = null;
		try
		{
			AppDomain domain = AppDomain.CurrentDomain;
			string appName = GetAppName();
			RegistryKey rkApp = Registry.CurrentUser.OpenSubKey("Software\\" + _companyName + "\\" + appName + "\\Settings\\");
			if (rkApp != null)
			{
				value = rkApp.GetValue(valueName, defaultValue);
				rkApp.Close();
			}
			else
				value = defaultValue;
		}
		catch (Exception)
		{
			value = defaultValue;
		}
		return value;
	}

	/// <summary>Uloží pole textov do adresa.nastavení</summary>
	/// <param name="valueName">Názov adresa.nastavení</param>
	/// <param name="value">Pole textu ktoré sa mášú uložiť do adresa.nastavení</param>
	/// <param name="separator">oddeľovač polí v adresa.nastavení</param>
	public static Exception SetUserStrings(string valueName, string[] value, string separator = ";")
	{
		Exception exc = null;
		try
		{
			AppDomain domain = AppDomain.CurrentDomain;
			string appName = GetAppName();
			RegistryKey rkApp = Registry.CurrentUser.CreateSubKey("Software\\" + _companyName + "\\" + appName + "\\Settings\\");
			string valueToStore = null;

			if (value != null)
				valueToStore = String.Join(separator, value);
			rkApp.SetValue(valueName, valueToStore);
			rkApp.Close();
		}
		catch (Exception e)
		{
			exc = e;
		}
		return exc;
	}

	/// <summary>
	/// Returns null when the column is missing, the field is DBNull or any lookup throws.
	/// </summary>
	public static string GetFieldValueString(DataRow row, string fieldName)
	{
		string result = null;
		try
		{
			if (row.Table.Columns.Contains(fieldName) && row[fieldName] != DBNull.Value)
			{
				result = row[fieldName].ToString();
			}
		}
		catch
		{
		}
		return result;
	}

	public static string GetFieldValueString(DataRowView row, string fieldName)
	{
		string result = null;
		try
		{
			if (row.Row.Table.Columns.Contains(fieldName) && row[fieldName] != DBNull.Value)
			{
				result = row[fieldName].ToString();
			}
		}
		catch
		{
		}
		return result;
	}

	/// <summary>
	/// Delegates to the DataRow overload; a null view or a null row keeps defaultValue.
	/// </summary>
	public static bool GetFieldValueBoolean(DataRowView row, string fieldName, bool defaultValue = false)
	{
		bool result = defaultValue;
		if (row != null && row.Row != null)
		{
			result = GetFieldValueBoolean(row.Row, fieldName, defaultValue);
		}
		return result;
	}

	public static bool GetFieldValueBoolean(DataRow row, string fieldName, bool defaultValue = false)
	{
		bool result = defaultValue;
		if (row != null && row.Table.Columns.Contains(fieldName) && row[fieldName] != DBNull.Value)
		{
			// Convert.ToBoolean accepts both bool fields and numbers, where any non-zero number is
			// true.
			result = Convert.ToBoolean(row[fieldName]);
		}
		return result;
	}

	public static string GetFieldBlobString(DataRow row, string fieldName, Encoding encoding)
	{
		string result = null;
		if (row.Table.Columns.Contains(fieldName) && row[fieldName] != DBNull.Value)
		{
			// The field must hold a byte array, whose bytes are decoded with the caller's
			// encoding.
			result = encoding.GetString((byte[])row[fieldName]);
		}
		return result;
	}

	public static int GetFieldValueInteger(DataRow row, string fieldName)
	{
		// Unchecked narrowing cast of the long result.
		return (int)GetFieldValueLong(row, fieldName);
	}

	public static long GetFieldValueLong(DataRow row, string fieldName)
	{
		long result = 0;
		if (row != null && row.Table.Columns.Contains(fieldName) && row[fieldName] != DBNull.Value)
		{
            // Parses the field's text, so numeric columns of any width and numeric strings both
            // work; a missing column or DBNull leaves 0.
            long.TryParse(row[fieldName].ToString(), out result);
		}
		return result;
	}

	public static object GetFieldValueEnum(DataRow row, string fieldName, object defaultValue)
	{
		// The enum type comes from defaultValue, so it must be a non-null enum value; an empty or
		// missing field falls back to the default's name, and parsing ignores case.
		Type type = defaultValue.GetType();
		string value = GetFieldValueString(row, fieldName);
		if (string.IsNullOrEmpty(value))
			value = defaultValue.ToString();
		return Enum.Parse(type, value, true);
	}

	public static int StrToInt(string text, int defaultValue)
	{
		int result = defaultValue;
		if (int.TryParse(text, out result))
			return result;
		else
			return defaultValue;
	}

	/// <summary>
	/// Keeps a comma-delimited, upper-cased flag list such as ,A,B,. Adding C gives ,A,B,C,.
	/// Removing B replaces ,B, with a comma, trims the end and appends one comma again, giving ,A,.
	/// Removing the last flag yields null.
	/// </summary>
	public static string AddRemoveStatValue(string stat, string flag, bool value)
	{
		if (!string.IsNullOrEmpty(stat))
		{
			if (flag != null)
				flag = flag.ToUpper();
			stat = stat.ToUpper();
			if (value)
			{
				if (!stat.Contains("," + flag + ","))
					stat = stat + flag + ",";
			}
			else if (stat.Contains("," + flag + ","))
			{
				stat = stat.Replace("," + flag + ",", ",").TrimEnd(',');
				if (!string.IsNullOrEmpty(stat))
					stat = stat + ',';
				else
					stat = null;
			}
		}
		else if (value)
		{
			// An empty or null list with value true becomes ,P,; with value false it is returned
			// as given.
			stat = ",P,";
		}
		return stat;
	}

	/// <summary>
	/// Deletes the directory tree only when the path contains lower-case temp\ after its first
	/// character; every error is swallowed.
	/// </summary>
	public static void DeleteDirectory(string _tempPath)
	{
		try
		{
			if (System.IO.Directory.Exists(_tempPath))
			{
				int index = _tempPath.IndexOf("temp\\");
				if (index > 0)
				{
					// Files are removed one at a time so that a locked file does not stop the
					// rest; the recursive delete then takes what remains.
					string[] files = System.IO.Directory.GetFiles(_tempPath, "*.*", System.IO.SearchOption.AllDirectories);
					foreach (string file in files)
					{
						try 
						{ 
							System.IO.File.Delete(file); 
						} 
						catch
						{
						}
					}
					System.IO.Directory.Delete(_tempPath, true);
				}
			}
		}
		catch
		{
		}
	}


	/// <summary>
	/// Binds the neutral cultures to the combo box through a SortedDictionary keyed by
	/// GetCultureName text. Entries therefore appear in key order, and each item's Value is its
	/// CultureInfo. selectedCulture is matched against two-letter ISO names, e.g. sk.
	/// </summary>
	public static void SetLanguagesToComboBox(ComboBox comboBoxLanguage, string selectedCulture,  bool addAllLanguagesItem = true)
	{
		try
		{
			System.Globalization.CultureInfo[] cultures = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.NeutralCultures);
			SortedDictionary<string, System.Globalization.CultureInfo> lang = new SortedDictionary<string, System.Globalization.CultureInfo>();

			if (addAllLanguagesItem)
			{
				try
				{
					// The all-languages entry has a null CultureInfo and sorts among the others by
					// its resource text.
					lang.Add(Envelomat.Properties.Resources.AllLanguages, null);
				}
				catch
				{
				}
			}

			foreach (System.Globalization.CultureInfo culture in cultures)
			{
				try
				{
					// Add throws on a duplicate display name, and the catch keeps the first
					// culture with that name.
					lang.Add(GetCultureName(culture), culture);
				}
				catch
				{
				}
			}

			comboBoxLanguage.DisplayMember = "Key";
			comboBoxLanguage.ValueMember = "Value";
			comboBoxLanguage.DataSource = new BindingSource(lang, null);

			if (selectedCulture != null)
			{
				selectedCulture = selectedCulture.ToLower();
				// Items holds the bound key-value pairs; the null-valued entry never matches, and
				// the first match wins.
				foreach (KeyValuePair<string, System.Globalization.CultureInfo> item in comboBoxLanguage.Items)
				{
					try
					{
						if (item.Value != null && item.Value.TwoLetterISOLanguageName.ToLower() == selectedCulture)
						{
							comboBoxLanguage.SelectedItem = item;
							break;
						}
					}
					catch
					{
					}
				}
			}
		}
		catch (Exception exc)
		{
			C_Exception.ShowException(exc, true);
		}
	}

	public static string GetCultureName(System.Globalization.CultureInfo culture)
	{
		// E.g. a culture shown as German with native name Deutsch gives German (Deutsch).
		return string.Format("{0} ({1})", culture.DisplayName, culture.NativeName);
	}

	public static long GetRandomId()
	{
		long result = GetRandom(0);
		// Draws again while the value is 0 or long.MinValue.
		while (result == 0 || result == long.MinValue)
		{
			result = GetRandom(0);
		}
		return result;
	}

	/// <summary>
	/// Reads eight random bytes as a long; leaveBytes zeroes that many leading bytes of the array.
	/// </summary>
	public static long GetRandom(int leaveBytes = 0)
	{
		byte[] b = new byte[8];
		_random.NextBytes(b);
		for (int i = 0; i < leaveBytes; i++)
		{
			b[i] = 0;
		}
		// Clearing the high bit of the last byte makes the value non-negative when BitConverter
		// reads the bytes in little-endian order.
		b[7] = (byte)(b[7] & (127));
		return BitConverter.ToInt64(b, 0);
	}


	/// <summary>
	/// The constructor captures a grid's first displayed row ID, its current row ID and its sort
	/// before the data is reloaded. LoadGridPosition then finds those IDs in the refreshed rows.
	/// IDs are compared as long, so the ID column must hold boxed long values.
	/// </summary>
	public class C_GridPosition
	{
		private int _scrollIndex;
		private object _currentId;
		private object _scrollToId;
		private string _columnIdName;
		private DataGridView _dataGridView;
		private DataGridViewColumn _sortedColumn;
		private SortOrder _sortOrder;
		/// <summary>
		/// Column used for the new current cell when no column is scrolled into view.
		/// </summary>
		private int _defaultColumnIndex;


		public C_GridPosition(DataGridView dataGridView, string columnIdName, int defaultColumnIndex)
		{
			_dataGridView = dataGridView;
			_columnIdName = columnIdName;
			_defaultColumnIndex = defaultColumnIndex;

			//SaveGridPosition
			_scrollIndex = dataGridView.FirstDisplayedScrollingRowIndex;
			// A negative index means no rows are displayed, which leaves _scrollToId null.
			if (_scrollIndex >= 0)
				_scrollToId = dataGridView.Rows[_scrollIndex].Cells[columnIdName].Value;
			if (dataGridView.CurrentRow != null)
				_currentId = dataGridView.CurrentRow.Cells[columnIdName].Value;
			_sortedColumn = dataGridView.SortedColumn;
			_sortOrder = dataGridView.SortOrder;
		}

		public DataGridViewRow LoadGridPosition(bool setCurrentCell)
		{
			DataGridViewRow result = null;
			// Without a captured current row, nothing is restored and null is returned.
			if (_currentId != null)
			{
				try
				{
					// Sorting first restores the row order before the rows are searched by index.
					if (_sortedColumn != null)
					{
						if (_sortOrder == SortOrder.Ascending)
						{
							_dataGridView.Sort(_sortedColumn, System.ComponentModel.ListSortDirection.Ascending);
						}
						if (_sortOrder == SortOrder.Descending)
						{
							_dataGridView.Sort(_sortedColumn, System.ComponentModel.ListSortDirection.Descending);
						}
					}

					bool currentCellIdfound = false;
					// _scrollIndex is updated only if the scroll row comes before the current row,
					// because the loop stops at the current row.
					foreach (DataGridViewRow row in _dataGridView.Rows)
					{
						if ((long)row.Cells[_columnIdName].Value == (long)_scrollToId)
						{
							_scrollIndex = row.Index;
						}
						if ((long)row.Cells[_columnIdName].Value == (long)_currentId)
						{
							_dataGridView.FirstDisplayedScrollingRowIndex = _scrollIndex;
							result = row;

							if (setCurrentCell)
							{
								int currentColumnIndex = _dataGridView.FirstDisplayedScrollingColumnIndex;
								if (currentColumnIndex < 0)
									currentColumnIndex = _defaultColumnIndex;
								_dataGridView.CurrentCell = row.Cells[currentColumnIndex];
							}

							currentCellIdfound = true;
							break;
						}
					}

					// When the current row is gone, the grid scrolls back to the old index,
					// clamped at 0.
					if (!currentCellIdfound)
					{
						int index = _scrollIndex;
						if (index < 0)
							index = 0;
						_dataGridView.FirstDisplayedScrollingRowIndex = index;
					}
				}
				catch
				{
				}
			}

			return result;
		}
	}

	/// <summary>
	/// Averages R, G and B and picks white below minValue, otherwise black; e.g. (200, 100, 30)
	/// averages 110, which gives white.
	/// </summary>
	public static System.Drawing.Color GetContrastColorBW(System.Drawing.Color color, int minValue = 127)
	{
		System.Drawing.Color result = System.Drawing.Color.Empty;
		try
		{
			int c = (color.R + color.G + color.B) / 3;
			result = (c < minValue) ? System.Drawing.Color.White : System.Drawing.Color.Black;
		}
		catch
		{
		}
		return result;
	}

	public static System.Drawing.Color GetContrastColor(System.Drawing.Color color)
	{
		System.Drawing.Color result = System.Drawing.Color.Empty;
		try
		{
			// Each colour channel becomes 0 or 255; alpha is kept.
			result = System.Drawing.Color.FromArgb(
				color.A,
				(color.R > 127) ? 0 : 255,
				(color.G > 127) ? 0 : 255,
				(color.B > 127) ? 0 : 255);
		}
		catch
		{
		}
		return result;
	}

	/// <summary>
	/// Scales a channel by colorMove and clamps the result to 0..255; e.g. 100 × 2 = 200, 200 × 2 =
	/// 400 clamps to 255, and a negative factor gives 0.
	/// </summary>
	public static byte Shade(byte colorShade, float colorMove)
	{
		byte result = colorShade;
		try
		{
			int c = (int)(colorShade * colorMove);
			if (c > 255)
				c = 255;
			if (c < 0)
				c = 0;
			result = (byte)c;
		}
		catch
		{
		}
		return result;
	}

	/// <summary>
	/// Applies Shade to R, G and B with the same factor and keeps alpha; the default of 2 doubles
	/// each channel, so black stays black.
	/// </summary>
	public static System.Drawing.Color GetColorShade(System.Drawing.Color color, float colorMove = 2)
	{
		System.Drawing.Color result = System.Drawing.Color.Empty;
		try
		{
			result = System.Drawing.Color.FromArgb(
				color.A,
				Shade(color.R, colorMove),
				Shade(color.G, colorMove),
				Shade(color.B, colorMove));
		}
		catch
		{
		}
		return result;
	}
}
