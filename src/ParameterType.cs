/*
 * The value types that callers give with each parameter of a statement builder. Each builder maps
 * them to its provider's own types (SqlDbTypeMapper, OracleTypeMapper, SQLiteParameterFactory,
 * MySqlParameterFactory); several names mean the same thing to one provider and differ for another.
 */
internal enum ParameterType
{
    Binary,
    Bool,
    Byte,
    Char,
    Chars,
    DateTime,
    Datetime,
    Decimal,
    Double,
    Float,
    Image,
    Int,
    Int16,
    Int64,
    Long,
    Memo,
    Money,
    Short,
    String,
    Text,
    Varchar
}
