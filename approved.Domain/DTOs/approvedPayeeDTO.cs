/*
 * Carries one flat payee record. It groups properties by the prefixes A, D, E, F, G, H and I.
 * Several later groups repeat a code held in the A group, such as PayeePropertyNo, PayeeRoleNo,
 * CityID and CityAreaNo, or PayeeNo, and add a name and create or stop fields beside it. The class
 * has no behaviour, and no property is checked against or derived from another, so matching codes
 * across groups is left to whoever fills the record.
 */
using System;

namespace approved.Domain.DTOs
{
    [Serializable()]
    public class approvedPayeeDTO
    {
        public string AtsbPayeeNo { get; set; }

        public string AtsbPayeeKind { get; set; }

        /// <summary>
        /// AtsbYear is nullable here, unlike the non-nullable year in approvedModify01DTO, so a
        /// missing year reads as null rather than 0.
        /// </summary>
        public int? AtsbYear { get; set; }

        public string AtsbPayeeName { get; set; }

        public string AtsbPayeeRoleNo { get; set; }

        public string AtsbPayeePropertyNo { get; set; }

        public string AtsbCityID { get; set; }

        public string AtsbCityAreaNo { get; set; }

        /// <summary>
        /// The CreateDate, StopFlag and StopDate set recurs for groups A, D, E, F, G and I. Each
        /// flag is a string and each date is nullable, and nothing here keeps a flag and its date
        /// consistent.
        /// </summary>
        public DateTime? ACreateDate { get; set; }

        public string AStopFlag { get; set; }

        public DateTime? AStopDate { get; set; }

        public string DtsbPayeePropertyNo { get; set; }

        public string DtsbPayeePropertyName { get; set; }

        public DateTime? DCreateDate { get; set; }

        public string DStopFlag { get; set; }

        public DateTime? DStopDate { get; set; }

        public string EtsbPayeeRoleNo { get; set; }

        public string EtsbPayeeRoleName { get; set; }

        public DateTime? ECreateDate { get; set; }

        public string EStopFlag { get; set; }

        public DateTime? EStopDate { get; set; }

        public string FtsbCityID { get; set; }

        public string FtsbCityAreaNo { get; set; }

        public string FtsbCityAreaName { get; set; }

        public DateTime? FCreateDate { get; set; }

        public string FStopFlag { get; set; }

        public DateTime? FStopDate { get; set; }

        public string GtsbCityID { get; set; }

        public string GtsbCityName { get; set; }

        public DateTime? GCreateDate { get; set; }

        public string GStopFlag { get; set; }

        public DateTime? GStopDate { get; set; }

        /// <summary>
        /// GtsbOrderNo is a nullable int rather than a string, unlike the other G values.
        /// </summary>
        public int? GtsbOrderNo { get; set; }

        public string HtsbPayeeNo { get; set; }

        public string HtsbPayeeGroupNo { get; set; }

        public string ItsbPayeeGroupNo { get; set; }

        public string ItsbPayeeGroupName { get; set; }

        public DateTime? ICreateDate { get; set; }

        public string IStopFlag { get; set; }

        public DateTime? IStopDate { get; set; }
    }
}
