/*
 * Maps the ZodiacLord table read-only, keyed by an assigned Sno with a Sign column; a lookup by
 * "Tau" yields Sno 2.
 */
using FluentNHibernate.Mapping;
using Rennenia.Data.DataTransfer;

namespace Rennenia.Data.DataAccess
{
    /// <summary>
    /// Maps ZodiacLord to its table
    /// </summary>
    public class ZodiacLordMap : ClassMap<ZodiacLord>
    {
        public ZodiacLordMap()
        {
            Table("ZodiacLord");
            ReadOnly();
            Id(x => x.Sno).GeneratedBy.Assigned();
            Map(x => x.Sign);
        }
    }
}
