/*
 * Request shapes for searches: a filter is a list of predicates, and each predicate can nest a
 * sub-group of further predicates, forming a tree.
 */
using System;
using System.Collections.Generic;

namespace TelnoVex.R1Engine.Common.Contracts.Requests
{
    public class FilterContract
    {
        public List<Predicate> Predicates { get; set; }
        public FilterContract()
        {
            Predicates = new List<Predicate>();
        }
    }

    public class Predicate
    {
        public string FilterName { get; set; } = null;
        /// <summary>
        /// A new predicate compares with Equal and joins with And unless set otherwise.
        /// </summary>
        public FilterOperator Operator { get; set; } = FilterOperator.Equal;
        public LogicalOperator LogicalOperator { get; set; } = LogicalOperator.And;
        public List<object> FilterValues { get; set; } = new List<object>();
        public List<Predicate> SubGroup { get; set; } = new List<Predicate>();
    }

    public class SearchRequest
    {
        public string sortBy { get; set; } = "";
        public string sortDir { get; set; } = "asc";

        /// <summary>
        /// No default here, so filter is null unless the caller supplies one; skip and take are
        /// null too.
        /// </summary>
        public FilterContract filter { get; set; }
        public int? skip { get; set; }
        public int? take { get; set; }
    }
}
