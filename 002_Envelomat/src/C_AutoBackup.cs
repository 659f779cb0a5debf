using System;
/// <summary>
/// Settings for automatic backups, marked serializable so they can be stored with the other
/// settings. Defaults: off, ask first, keep up to 20 backups.
/// </summary>
[Serializable]
public class C_AutoBackup
{
	private bool _enabled = false;
	private bool _showQuestion = true;
	private bool _onePerDay = false;
	private bool _deleteOld = true;
	private int _backupLimit = 20;
	public bool Enabled
	{
		get
		{
			return _enabled;
		}
		set
		{
			_enabled = value;
		}
	}
	public bool ShowQuestion
	{
		get
		{
			return _showQuestion;
		}
		set
		{
			_showQuestion = value;
		}
	}
	public bool OnePerDay
	{
		get
		{
			return _onePerDay;
		}
		set
		{
			_onePerDay = value;
		}
	}
	public bool DeleteOld
	{
		get
		{
			return _deleteOld;
		}
		set
		{
			_deleteOld = value;
		}
	}
	public int BackupLimit
	{
		get
		{
			return _backupLimit;
		}
		set
		{
			_backupLimit = value;
		}
	}
}
