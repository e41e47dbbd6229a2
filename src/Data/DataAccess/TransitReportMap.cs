/*
 * Maps the read-only VWTransitDistance view onto NatalTransitDistance for sessions that register
 * TransitReportMap by name.
 */
using FluentNHibernate.Mapping;
using Rennenia.Data.DataTransfer;

namespace Rennenia.Data.DataAccess
{
    /// <summary>
    /// Maps NatalTransitDistance to the view VWTransitDistance
    /// </summary>
    public class TransitReportMap : ClassMap<NatalTransitDistance>
    {
        public TransitReportMap()
        {
            Table("VWTransitDistance");
            ReadOnly();
            // Ids are assigned, so NHibernate generates none and each row keeps the Id it is read
            // with.
            Id(x => x.Id).GeneratedBy.Assigned();
            Map(x => x.NatalSign);
            Map(x => x.TransitSign);
            Map(x => x.Distance);
        }
    }
}
