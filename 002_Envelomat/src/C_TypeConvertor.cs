using System;
using System.Data;

public static class C_TypeConvertor
{
	/// <summary>
	/// The .NET type of a SQL Server column type; types without one (Variant, Udt, Structured)
	/// throw ArgumentException.
	/// </summary>
	public static Type ToNetType(SqlDbType sqlDbType)
	{
		switch (sqlDbType)
		{
			case SqlDbType.BigInt: return typeof(long);
			case SqlDbType.Int: return typeof(int);
			case SqlDbType.SmallInt: return typeof(short);
			case SqlDbType.TinyInt: return typeof(byte);
			case SqlDbType.Bit: return typeof(bool);
			case SqlDbType.Decimal:
			case SqlDbType.Money:
			case SqlDbType.SmallMoney: return typeof(decimal);
			case SqlDbType.Float: return typeof(double);
			case SqlDbType.Real: return typeof(float);
			case SqlDbType.Date:
			case SqlDbType.DateTime:
			case SqlDbType.DateTime2:
			case SqlDbType.SmallDateTime: return typeof(DateTime);
			case SqlDbType.DateTimeOffset: return typeof(DateTimeOffset);
			case SqlDbType.Time: return typeof(TimeSpan);
			case SqlDbType.Char:
			case SqlDbType.NChar:
			case SqlDbType.VarChar:
			case SqlDbType.NVarChar:
			case SqlDbType.Text:
			case SqlDbType.NText:
			case SqlDbType.Xml: return typeof(string);
			case SqlDbType.Binary:
			case SqlDbType.VarBinary:
			case SqlDbType.Image:
			case SqlDbType.Timestamp: return typeof(byte[]);
			case SqlDbType.UniqueIdentifier: return typeof(Guid);
			default: throw new ArgumentException("No .NET type for " + sqlDbType, "sqlDbType");
		}
	}
}
