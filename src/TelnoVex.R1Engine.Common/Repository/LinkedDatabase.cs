/*
 * Entity describing a database connection: company, server and database names, driver, the
 * DspLogin, TrustedCon, SrvUsr and SrvPsw strings, and a short Progress number.
 */
using System;
using TelnoVex.R1Engine.Common.Data;
using TelnoVex.R1Engine.Enums;

namespace TelnoVex.R1Engine.Common.Repository
{
    public class LinkedDatabase : EntityBase
    {
        public string CompanyName { get; set; }
        public string ServerName { get; set; }
        public string Dbname { get; set; }
        public string Driver { get; set; }
        public string DspLogin { get; set; }
        public string TrustedCon { get; set; }
        public string SrvUsr { get; set; }
        public string SrvPsw { get; set; }
        public Int16 Progress { get; set; }
    }
}
