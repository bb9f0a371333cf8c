/// <summary>
/// Chains typed values to set and typed Where conditions for an update; Count returns an int.
/// </summary>
internal interface IUpdateBuilder
{
	IUpdateBuilder Append(string name, object value, ParameterType type);
	IUpdateBuilder Append(string name, object value, ParameterType type, int size);
	IUpdateBuilder Where(string name, object value, ParameterType type);
	IUpdateBuilder Where(string name, object value, ParameterType type, int size);
	int Count();
}
