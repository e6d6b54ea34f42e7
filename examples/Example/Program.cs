/*
 * Filters three in-memory Articolo items with a two-predicate FilterContract, turned into a Where
 * condition by BuildDynamicWhereClause, and prints the ones that pass. It then renders a short
 * fixed HTML snippet to PDF bytes and writes them to a file. The two steps share no state.
 */
using DinkToPdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TelnoVex.R1Engine.Common.Contracts.Requests;
using TelnoVex.R1Engine.Common.Utils;

namespace Example
{
    public class Articolo
    {
        public string Codice { get; set; }
        public int Qty { get; set; }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            var articoli = new List<Articolo>
            {
                new Articolo { Codice = "A01", Qty = 5 },
                new Articolo { Codice = "A02", Qty = 15 },
                new Articolo { Codice = "B01", Qty = 25 }
            };

            var filter = new FilterContract();
            filter.Predicates.Add(new Predicate { FilterName = "Codice", Operator = FilterOperator.StartWith, FilterValues = { "A" } });
            // A01 (Qty 5) fails the Qty predicate and B01 fails the "A" prefix, while A02 (Qty 15)
            // meets both.
            filter.Predicates.Add(new Predicate { FilterName = "Qty", Operator = FilterOperator.Greater, FilterValues = { 10 } });

            foreach (var articolo in articoli.AsQueryable().Where(filter.BuildDynamicWhereClause<Articolo>()))
                Console.WriteLine($"{articolo.Codice} {articolo.Qty}");

            // The first command-line argument names the output file if there is one; otherwise
            // example.pdf is written in the current directory.
            string path = args.Length > 0 ? args[0] : "example.pdf";
            byte[] pdf = new WkhtmltopdfConverter().ConvertToPdfBytes("<h1>Articoli</h1><p>A02 15</p>");
            File.WriteAllBytes(path, pdf);
            Console.WriteLine($"{path}: {pdf.Length} bytes");
        }
    }
}
