/*
 * Declares what each database kind's executor offers: commands with or without a connection,
 * scalar and reader queries, and select and insert builders.
 */
using System.Data;

internal interface ICommandExecutor
{
	IStatementBuilder CreateSelect(string connection, string table, string fields);
	int ExecuteCommand(string connection, CommandType commandType, string commandText);
	int ExecuteCommand(CommandType commandType, string commandText);
	IInsertBuilder Insert(string connection, string table);
	object ExecuteScalar(string connection, CommandType commandType, string commandText);
	IDataReader ExecuteReader(string connection, CommandType commandType, string commandText);
}
