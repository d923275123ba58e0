/*
 * Reads and updates rows of the Virman table through Dapper, using connections from the shared
 * factory. The constructor picks the SimpleCrud dialect from the global connection type and makes
 * sure the Ikof column exists; OtvoriKonekciju repeats that check after switching the connection
 * string. Each method opens its own connection and disposes it on return, so calls share no open
 * connection. The bulk updates and the delete take a list of Ids, which Dapper expands into the IN
 * clause.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using Norvovik.Util;
using VelriTec.DapperEx;
using VelriTec.Models;
using Microsoft.Extensions.Logging;

namespace VelriTec.Data;

public class VirmanRepository : RepositoryEx<Virman>, IVirmanRepository, IRepositoryBaseDapperEx<Virman>
{
	private readonly IConnectionFactoryNorvovik _connectionFactory;

	private readonly ILogger<VirmanRepository> _logger;

	public VirmanRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<VirmanRepository> logger) : base(connectionFactory)
	{
		_connectionFactory = connectionFactory;
		_logger = logger;
		// The dialect is a global SimpleCrud setting taken from the connection type current at
		// construction; any type other than SQLite gets the SQL Server dialect.
		if (NorvovikKonekcija.ConTip == TipKonekcije.SQLite)
		{
			SimpleCrud.SetDialect(SimpleCrud.Dialect.SQLite);
		}
		else
		{
			SimpleCrud.SetDialect(SimpleCrud.Dialect.SQLServer);
		}
		// Any failure of the column check is discarded, so construction succeeds even when the
		// database can't be opened or altered.
		try
		{
			ProveriStrukturu();
		}
		catch (Exception)
		{
		}
	}

	public void OtvoriKonekciju(string konekcija)
	{
		_connectionFactory.SetConnectionString(konekcija);
		// Unlike the constructor, this lets a failed column check throw to the caller.
		ProveriStrukturu();
	}

	public IList<Virman> GetVirmaniForDatum(DateTime datum, string? ziroRacunPlatioca = null)
	{
		using IDbConnection dbConnection = _connectionFactory.GetOpenConnection();
		// With no payer account, every order dated on or after datum is returned, sorted by date
		// and then ziro; a null query result becomes an empty list.
		if (string.IsNullOrWhiteSpace(ziroRacunPlatioca))
		{
			return ((SqlMapper.Query<Virman>(dbConnection, "select * from Virman Where dat_up >= @datum order by dat_up, ziro", (object)new
			{
				datum
			}, (IDbTransaction)null, true, (int?)null, (CommandType?)null)?.ToList()) ?? new List<Virman>()).ToList();
		}
		// A value without * or % becomes a prefix match: 160-123 turns into 160-123%, which
		// matches 160-12345. A value that already holds either sign is sent as typed.
		if (!ziroRacunPlatioca.Contains("*") && !ziroRacunPlatioca.Contains("%"))
		{
			ziroRacunPlatioca += "%";
		}
		string operatorPoredjenja = NorvovikKonekcija.ConTip switch
		{
			TipKonekcije.MSAccess => "like", 
			TipKonekcije.SQLite => "like", 
			_ => "like", 
		};
		string sql = "select * from Virman Where dat_up >= @datum and zr " + operatorPoredjenja + " @ziroRacunPlatioca order by dat_up, ziro";
		return ((SqlMapper.Query<Virman>(dbConnection, sql, (object)new
		{
			datum,
			ziroRacunPlatioca
		}, (IDbTransaction)null, true, (int?)null, (CommandType?)null)?.ToList()) ?? new List<Virman>()).ToList();
	}

	public Virman? IkofPostoji(string ikof)
	{
		using IDbConnection dbConnection = _connectionFactory.GetOpenConnection();
		return dbConnection.Query<Virman>("select * from Virman Where Ikof = @ikof", (object)new
		{
			ikof
		}, (IDbTransaction)null, true, (int?)null, (CommandType?)null).FirstOrDefault();
	}

	public void MarkirajOk(List<int> virmanIds, bool ok)
	{
		using IDbConnection dbConnection = _connectionFactory.GetOpenConnection();
		dbConnection.Execute("update Virman set Ok = @ok where Id in @virmanIds", (object)new
		{
			ok,
			virmanIds
		});
	}

	public void MarkirajOk(int virmanId, bool ok)
	{
		using IDbConnection dbConnection = _connectionFactory.GetOpenConnection();
		dbConnection.Execute("update Virman set Ok = @ok where Id = @virmanId", (object)new
		{
			ok,
			virmanId
		});
	}

	public void PromeniRacunPlatioca(List<int> virmanIds, string noviRacunPlatioca)
	{
		using IDbConnection dbConnection = _connectionFactory.GetOpenConnection();
		dbConnection.Execute("update Virman set Zr = @noviRacunPlatioca where Id in @virmanIds", (object)new
		{
			noviRacunPlatioca,
			virmanIds
		});
	}

	public void BrisiNaloge(List<int> virmanIds)
	{
		using IDbConnection dbConnection = _connectionFactory.GetOpenConnection();
		dbConnection.Execute("delete from Virman where Id in @virmanIds", (object)new
		{
			virmanIds
		});
	}

	private void ProveriStrukturu()
	{
		using IDbConnection dbConnection = _connectionFactory.GetOpenConnection();
		// SQLite gets the ADD COLUMN form of the statement, and every other connection type gets
		// the plain ADD form.
		if (!NorvovikKonekcija.PoljePostoji("Ikof", "Virman", dbConnection.ConnectionString))
		{
			switch (NorvovikKonekcija.ConTip)
			{
			case TipKonekcije.SQLite:
				dbConnection.Execute("ALTER TABLE Virman ADD COLUMN Ikof varchar(32)");
				break;
			default:
				dbConnection.Execute("ALTER TABLE Virman ADD Ikof varchar(32)");
				break;
			}
		}
	}
}
