using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using NHibernate;
using NHibernate.Transform;
using Rennenia.Data.DataTransfer;

namespace Rennenia.Data.DataAccess
{
    /// <summary>
    /// Sessions and queries on the astro engine database: a SQLite file, built from the script
    /// AstroEngine.sql when it does not exist yet.
    /// </summary>
    public class FluentDataProvider
    {
        /// <summary>
        /// Environment variable naming the database file. Without it the file is AstroEngine.db
        /// beside the program.
        /// </summary>
        public const string DatabaseSetting = "RENNENIA_ASTRO_DB";

        private static readonly object SyncRoot = new object();

        /// <summary>
        /// One session factory for each database file and set of maps
        /// </summary>
        private static readonly Dictionary<string, ISessionFactory> Factories = new Dictionary<string, ISessionFactory>();

        /// <summary>
        /// Opens a session on the database with the class maps of the given names, such as
        /// "ZodiacLordMap".
        /// </summary>
        public ISession GetAstroEngineSession(List<string> mapNames)
        {
            string database = Environment.GetEnvironmentVariable(DatabaseSetting);
            if (string.IsNullOrEmpty(database))
                database = Path.Combine(AppContext.BaseDirectory, "AstroEngine.db");
            var names = new List<string>(mapNames);
            names.Sort(StringComparer.Ordinal);
            string key = database + "|" + string.Join(",", names);

            ISessionFactory factory;
            lock (SyncRoot)
            {
                if (!Factories.TryGetValue(key, out factory))
                {
                    string connectionString = "Data Source=" + database;
                    if (!File.Exists(database))
                        CreateDatabase(connectionString);
                    factory = Fluently.Configure()
                        .Database(SQLiteConfiguration.Standard.ConnectionString(connectionString))
                        .Mappings(m => names.ForEach(name => m.FluentMappings.Add(
                            typeof(FluentDataProvider).Assembly.GetType(typeof(FluentDataProvider).Namespace + "." + name, true))))
                        .BuildSessionFactory();
                    Factories.Add(key, factory);
                }
            }
            return factory.OpenSession();
        }

        private static void CreateDatabase(string connectionString)
        {
            string script;
            using (var reader = new StreamReader(typeof(FluentDataProvider).Assembly.GetManifestResourceStream("AstroEngine.sql")))
            {
                script = reader.ReadToEnd();
            }
            using (var connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = script;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Star lord and sub lord of the span of the sign that holds the degree (start included,
        /// end excluded). Plain SQL, so it runs on a session with any maps.
        /// </summary>
        public IList<LordSubLord> LahiriDb(double degree, string sign, ISession session)
        {
            return session.CreateSQLQuery("SELECT Lord, SubLord FROM VWLordSubLord " +
                                          "WHERE Sign = :sign AND StartDegree <= :degree AND :degree < EndDegree")
                .AddScalar("Lord", NHibernateUtil.String)
                .AddScalar("SubLord", NHibernateUtil.String)
                .SetString("sign", sign)
                .SetDouble("degree", degree)
                .SetResultTransformer(Transformers.AliasToBean<LordSubLord>())
                .List<LordSubLord>();
        }

        /// <summary>
        /// The ZodiacLord rows of the sign; the session needs ZodiacLordMap.
        /// </summary>
        public IList<ZodiacLord> FindRollingPlanet(string sign, ISession session)
        {
            return session.QueryOver<ZodiacLord>().Where(z => z.Sign == sign).List();
        }

        /// <summary>
        /// Distance of the transit sign from the natal sign; the session needs TransitReportMap.
        /// </summary>
        public IList<NatalTransitDistance> GetTransitDistance(string natalSign, string transitSign, ISession session)
        {
            return session.QueryOver<NatalTransitDistance>()
                .Where(d => d.NatalSign == natalSign && d.TransitSign == transitSign)
                .List();
        }
    }
}
