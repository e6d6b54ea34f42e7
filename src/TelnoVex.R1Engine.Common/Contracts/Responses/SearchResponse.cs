/*
 * Result page holding the fetched items plus a filtered count that is set separately from Results.
 */
using System.Collections.Generic;

namespace TelnoVex.R1Engine.Common.Contracts.Responses
{
    public class SearchResponse<T>
    {
        public List<T> Results { get; set; }
        public int FilteredResultsCount { get; set; }

        public SearchResponse()
        {
            Results = new List<T>();
        }
    }
}
