/// <summary>
/// Chains columns, table, condition, row limits, ordering and typed parameters into a select;
/// ExecScalar runs it and returns one value.
/// </summary>
internal interface IStatementBuilder
{
	IStatementBuilder Select(string columns);
	IStatementBuilder From(string table);
	IStatementBuilder Where(string condition);
	IStatementBuilder Top(int count);
	IStatementBuilder Limit(int offset, int count);
	IStatementBuilder Add(string name, object value, ParameterType type);
	IStatementBuilder Add(string name, object value, ParameterType type, int size);
	IStatementBuilder OrderBy(string order);
	object ExecScalar();
}
