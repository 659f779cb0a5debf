using System;
using System.Data.Common;

/// <summary>
/// Provider-neutral data helpers: the factory of the connection's own provider makes the
/// parameters, adapters and command builders.
/// </summary>
public static class C_DataModul
{
	public static DbParameter CreateDbParameter(DbConnection dbConnection, string parameterName, object value)
	{
		DbParameter parameter = DbProviderFactories.GetFactory(dbConnection).CreateParameter();
		parameter.ParameterName = parameterName;
		parameter.Value = value ?? DBNull.Value;
		return parameter;
	}

	/// <summary>
	/// An adapter for the select, with insert, update and delete commands built from it, all on
	/// the given transaction.
	/// </summary>
	public static DbDataAdapter CreateDataAdapter(string sql, DbConnection dbConnection, bool useColumnsForParameterNames, DbTransaction dbTransaction)
	{
		DbProviderFactory factory = DbProviderFactories.GetFactory(dbConnection);
		DbDataAdapter dataAdapter = factory.CreateDataAdapter();
		dataAdapter.SelectCommand = dbConnection.CreateCommand();
		dataAdapter.SelectCommand.CommandText = sql;
		dataAdapter.SelectCommand.Transaction = dbTransaction;

		DbCommandBuilder commandBuilder = factory.CreateCommandBuilder();
		commandBuilder.DataAdapter = dataAdapter;
		dataAdapter.InsertCommand = commandBuilder.GetInsertCommand(useColumnsForParameterNames);
		dataAdapter.UpdateCommand = commandBuilder.GetUpdateCommand(useColumnsForParameterNames);
		dataAdapter.DeleteCommand = commandBuilder.GetDeleteCommand(useColumnsForParameterNames);
		// The builder stays attached: detaching it would take these commands back off the adapter
		// and dispose them. It keeps the schema of this select, also when the select text changes.
		SetTransactionToDataAdapter(dataAdapter, dbTransaction);
		return dataAdapter;
	}

	public static void SetTransactionToDataAdapter(DbDataAdapter dataAdapter, DbTransaction dbTransaction)
	{
		foreach (DbCommand command in new DbCommand[] { dataAdapter.SelectCommand, dataAdapter.InsertCommand, dataAdapter.UpdateCommand, dataAdapter.DeleteCommand })
		{
			if (command != null)
			{
				command.Transaction = dbTransaction;
			}
		}
	}

	/// <summary>
	/// Parameters without a value get DBNull; a null command is left alone.
	/// </summary>
	public static void FillNullParameters(DbCommand command)
	{
		if (command != null)
		{
			foreach (DbParameter parameter in command.Parameters)
			{
				if (parameter.Value == null)
				{
					parameter.Value = DBNull.Value;
				}
			}
		}
	}
}
