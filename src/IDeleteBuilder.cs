/// <summary>
/// Chains named, typed parameters for a delete; Count returns an int.
/// </summary>
internal interface IDeleteBuilder
{
	IDeleteBuilder Append(string name, object value, ParameterType type);
	IDeleteBuilder Append(string name, object value, ParameterType type, int size);
	int Count();
}
