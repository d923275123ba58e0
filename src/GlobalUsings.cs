// The program once carried its own copy of Dapper's SqlMapper in Norvovik.Util.Sql. The files that
// imported only that namespace get the Dapper package's extensions (Query, Execute, ...) and the
// SqlMapper and DynamicParameters names from here. The namespace Dapper itself is not imported
// everywhere, because the Dapper.* mapping attributes would clash with the DataAnnotations ones.
global using static Dapper.SqlMapper;
global using SqlMapper = Dapper.SqlMapper;
global using DynamicParameters = Dapper.DynamicParameters;
