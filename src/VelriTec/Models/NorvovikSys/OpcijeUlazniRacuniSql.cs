/*
 * Holds DDL for the NorvovikSettings table and its unique index in two dialects. One set is for
 * SQL Server; the other is for Access, which uses Memo and WITH DISALLOW NULL. A caller picks the
 * pair matching its database and runs the index script after the table script.
 */
namespace VelriTec.Models.NorvovikSys
{
    public static class OpcijeUlazniRacuniSql
    {
        /// <summary>
        /// A static field rather than a const, so its value can be reassigned at run time.
        /// </summary>
        public static string Tabela = "NorvovikSettings";
        public const string SettingsCreateSql = @"CREATE TABLE [dbo].[NorvovikSettings](
	[Id] [int] NOT NULL IDENTITY(1,1),
	[Name] [nvarchar](128) NOT NULL,
	[Value] [nvarchar](2048) NOT NULL,
	[ProviderName] [nvarchar](64) NULL,
	[ProviderKey] [nvarchar](64) NULL,
CONSTRAINT [PK_NorvovikSettings] PRIMARY KEY (Id ASC) ) ";

        /// <summary>
        /// A filtered index: Name, ProviderName and ProviderKey must be unique only where both
        /// provider columns are non-null, so rows with null providers may repeat a Name.
        /// </summary>
        public const string OpcijeIndexSql = @"CREATE UNIQUE NONCLUSTERED INDEX [IX_NorvovikSettings_Name_ProviderName_ProviderKey] ON [dbo].[NorvovikSettings]
(
	[Name] ASC,
	[ProviderName] ASC,
	[ProviderKey] ASC
)
WHERE ([ProviderName] IS NOT NULL AND [ProviderKey] IS NOT NULL)
";

        public const string SettingsCreateAccess = @"CREATE TABLE NorvovikSettings (Id int NOT NULL IDENTITY(1,1) CONSTRAINT PK_NorvovikSettings PRIMARY KEY,Name nvarchar(128) NOT NULL,[Value] Memo NOT NULL,ProviderName nvarchar(64) NULL,ProviderKey nvarchar(64) NULL) ";
        /// <summary>
        /// Access has no filtered indexes; DISALLOW NULL instead rejects rows with a null in any
        /// indexed column.
        /// </summary>
        public const string OpcijeIndexAccess = @"CREATE UNIQUE INDEX IX_NorvovikSettings_Name_ProviderName_ProviderKey ON NorvovikSettings
(
	Name ASC,
	ProviderName ASC,
	ProviderKey ASC
)
 WITH DISALLOW NULL
";
    }
}
