/// <summary>
/// Chains named, typed values for an insert that ExecSql runs.
/// </summary>
internal interface IInsertBuilder
{
	IInsertBuilder Append(string name, object value, ParameterType type);
	IInsertBuilder Append(string name, object value, ParameterType type, int size);
	int Count();
	int ExecSql();
}
