/// <summary>
/// Declares setters for name, path, description, database, schema, owner, label, an int, text and a
/// flag, plus a few getters.
/// </summary>
internal interface IDatabaseSettings
{
	void SetInt(int value);
	void SetText(string value);
	void SetName(string value);
	void SetFlag(bool value);
	void SetPath(string value);
	string GetPath();
	void SetDescription(string value);
	string GetDescription();
	void SetDatabase(string value);
	void SetSchema(string value);
	void SetOwner(string value);
	void SetLabel(string value);
	string GetDatabase();
	bool SetNames(string[] values);
}
