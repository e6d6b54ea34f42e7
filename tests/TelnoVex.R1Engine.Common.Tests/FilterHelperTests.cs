/*
 * Checks FilterContract's two builders against the four Articoli rows. BuildDynamicWhereClause
 * gives an expression that runs over an in-memory query. BuildDynamicWhereStringClause gives
 * SQL-like text with numbered placeholders and a matching parameter list. P, Group and Filter
 * build predicates, nested groups and contracts. Codici runs the expression and joins the matching
 * codes, and Sql collapses whitespace so exact strings can be compared.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TelnoVex.R1Engine.Common.Contracts.Requests;
using TelnoVex.R1Engine.Common.Data;
using TelnoVex.R1Engine.Common.Utils;
using Xunit;

namespace TelnoVex.R1Engine.Common.Tests
{
    public class FilterHelperTests
    {
        /// <summary>
        /// P leaves LogicalOperator at its default, which the expected texts show joins predicates
        /// with And.
        /// </summary>
        private static Predicate P(string name, FilterOperator op, params object[] values) =>
            new Predicate { FilterName = name, Operator = op, FilterValues = values.ToList() };

        /// <summary>
        /// A group has no field of its own; the expected texts show its SubGroup written inside
        /// parentheses.
        /// </summary>
        private static Predicate Group(LogicalOperator op, params Predicate[] predicates) =>
            new Predicate { LogicalOperator = op, SubGroup = predicates.ToList() };

        private static FilterContract Filter(params Predicate[] predicates) =>
            new FilterContract { Predicates = predicates.ToList() };

        /// <summary>
        /// Matches keep list order, so expected strings list codes in Id order: A01 A02 B01 B02.
        /// </summary>
        private static string Codici(FilterContract filter) =>
            string.Join(" ", TestData.Articoli().AsQueryable().Where(filter.BuildDynamicWhereClause<Articolo>()).Select(a => a.Codice));

        private static string Sql(FilterContract filter, out List<object> parameters)
        {
            QueryWhereString where = filter.BuildDynamicWhereStringClause<Articolo>();
            parameters = where.Parameters;
            // Runs of whitespace become one space and the ends are trimmed, so the builder's own
            // spacing does not affect the comparisons.
            return Regex.Replace(where.WhereClauseString, @"\s+", " ").Trim();
        }

        /// <summary>
        /// Quantities are A01 5, A02 10, B01 15, B02 25. From 10 is inclusive and keeps A02 B01
        /// B02, while Greater 10 keeps B01 B02. A null bound leaves that side open: Between 10,null
        /// keeps all rows at 10 or more, and NotBetween 10,null keeps only A01.
        /// </summary>
        [Theory]
        [InlineData("Qty", FilterOperator.Equal, "A02", 10)]
        [InlineData("Qty", FilterOperator.NotEqual, "A01 B01 B02", 10)]
        [InlineData("Qty", FilterOperator.From, "A02 B01 B02", 10)]
        [InlineData("Qty", FilterOperator.To, "A01 A02", 10)]
        [InlineData("Qty", FilterOperator.Greater, "B01 B02", 10)]
        [InlineData("Qty", FilterOperator.Lower, "A01", 10)]
        [InlineData("Codice", FilterOperator.StartWith, "A01 A02", "A")]
        [InlineData("Codice", FilterOperator.NotStartWith, "B01 B02", "A")]
        [InlineData("Codice", FilterOperator.EndWith, "A01 B01", "1")]
        [InlineData("Codice", FilterOperator.NotEndWith, "A02 B02", "1")]
        [InlineData("Codice", FilterOperator.Contain, "B01 B02", "B0")]
        [InlineData("Codice", FilterOperator.NotContain, "A01 A02", "B0")]
        [InlineData("Codice", FilterOperator.ContainConcat, "A01 B02", "A01", "B02")]
        [InlineData("Qty", FilterOperator.Between, "A02 B01", 10, 20)]
        [InlineData("Qty", FilterOperator.NotBetween, "A01 B02", 10, 20)]
        [InlineData("Qty", FilterOperator.Between, "A02 B01 B02", 10, null)]
        [InlineData("Qty", FilterOperator.Between, "A01 A02 B01", null, 20)]
        [InlineData("Qty", FilterOperator.NotBetween, "A01", 10, null)]
        [InlineData("Qty", FilterOperator.NotBetween, "B02", null, 20)]
        [InlineData("Qty", FilterOperator.In, "A01 B02", 5, 25)]
        [InlineData("Qty", FilterOperator.NotIn, "A02 B01", 5, 25)]
        public void BuildDynamicWhereClause_EachOperator_KeepsTheMatches(string name, FilterOperator op, string expected, params object[] values)
        {
            // The trailing InlineData values become FilterValues, so ContainConcat, Between and In
            // receive two values each; ContainConcat and In keep a row that matches either value.
            Assert.Equal(expected, Codici(Filter(P(name, op, values))));
        }

        [Fact]
        public void BuildDynamicWhereStringClause_GivesPlaceholdersAndParameters()
        {
            // Between becomes a bracketed pair joined with And to the StartWith. Placeholders are
            // numbered in the same order as the parameter list.
            string sql = Sql(Filter(P("Qty", FilterOperator.Between, 10, 20), P("Codice", FilterOperator.StartWith, "A")), out var parameters);

            Assert.Equal("(Qty >= {0} and Qty <= {1}) And Codice like {2}+'%'", sql);
            Assert.Equal(new object[] { 10, 20, "A" }, parameters);
        }

        [Fact]
        public void WhereKeysEquals_KeepsTheRowWithAllKeys()
        {
            var keys = new Dictionary<string, object> { { "Codice", "A02" }, { "Qty", 10 } };

            // Every key must match; only Id 2 has both Codice A02 and Qty 10.
            Assert.Equal(2, TestData.Articoli().AsQueryable().WhereKeysEquals(keys).Single().Id);
        }

        [Fact]
        public void AndOr_WithNestedSubGroup()
        {
            // This reads as Qty >= 10 And (Codice starts with A Or Qty > 20). Inside the group,
            // the Or joins a predicate to the one before it. A02 passes on A, and B02 passes on 25
            // > 20. B01 fails both inner tests, and A01 fails Qty >= 10.
            var filter = Filter(P("Qty", FilterOperator.From, 10),
                Group(LogicalOperator.And, P("Codice", FilterOperator.StartWith, "A"),
                    new Predicate { FilterName = "Qty", Operator = FilterOperator.Greater, LogicalOperator = LogicalOperator.Or, FilterValues = { 20 } }));

            Assert.Equal("A02 B02", Codici(filter));
            Assert.Equal("Qty >= {0} And ( Codice like {1}+'%' Or Qty > {2} )", Sql(filter, out var parameters));
            Assert.Equal(new object[] { 10, "A", 20 }, parameters);
        }

        [Fact]
        public void EqualNull_IsNull_And_In()
        {
            // Equal with a null value becomes "is null" and adds no parameter; only A01 has no
            // Descrizione.
            var isNull = Filter(P("Descrizione", FilterOperator.Equal, (object)null));
            var inList = Filter(P("Qty", FilterOperator.In, 5, 25));

            Assert.Equal("A01", Codici(isNull));
            Assert.Equal("Descrizione is null", Sql(isNull, out var noParameters));
            Assert.Empty(noParameters);
            // In expands to one equality per value, joined with or inside parentheses.
            Assert.Equal("( Qty = {0} or Qty = {1} )", Sql(inList, out var parameters));
            Assert.Equal(new object[] { 5, 25 }, parameters);
        }

        [Fact]
        public void EmptyFilter_KeepsAll()
        {
            Assert.Equal("A01 A02 B01 B02", Codici(new FilterContract()));
            Assert.Equal("1=1", Sql(new FilterContract(), out var parameters));
            Assert.Empty(parameters);
        }

        [Fact]
        public void NotBetween_SqlKeepsWhatIsOutside()
        {
            // NotBetween keeps rows below the lower bound or above the upper bound.
            Assert.Equal("(Qty < {0} or Qty > {1} )", Sql(Filter(P("Qty", FilterOperator.NotBetween, 10, 20)), out var parameters));
            Assert.Equal(new object[] { 10, 20 }, parameters);
        }

        [Fact]
        public void Between_LowerBoundOnly_AfterAnotherPredicate_ClosesItsBracket()
        {
            // A lower-bound-only Between that comes after another predicate still has its bracket
            // closed. It keeps only A02, which starts with A and has Qty 10.
            var filter = Filter(P("Codice", FilterOperator.StartWith, "A"), P("Qty", FilterOperator.Between, 10));

            Assert.Equal("A02", Codici(filter));
            Assert.Equal("Codice like {0}+'%' And (Qty >= {1} )", Sql(filter, out var parameters));
            Assert.Equal(new object[] { "A", 10 }, parameters);
        }

        [Fact]
        public void UpperBoundOnly_Or_AfterAnotherPredicate_IsJoinedWithOr()
        {
            // With only the upper bound and Or, the expected text shows a plain comparison with no
            // bracket. Between keeps A01 and A02, plus B01 (15 <= 20). NotBetween keeps A01 and
            // A02, plus B02 (25 > 20).
            var between    = P("Qty", FilterOperator.Between, null, 20);
            var notBetween = P("Qty", FilterOperator.NotBetween, null, 20);
            between.LogicalOperator = notBetween.LogicalOperator = LogicalOperator.Or;

            Assert.Equal("A01 A02 B01", Codici(Filter(P("Codice", FilterOperator.StartWith, "A"), between)));
            Assert.Equal("Codice like {0}+'%' Or Qty <= {1}", Sql(Filter(P("Codice", FilterOperator.StartWith, "A"), between), out _));
            Assert.Equal("A01 A02 B02", Codici(Filter(P("Codice", FilterOperator.StartWith, "A"), notBetween)));
            Assert.Equal("Codice like {0}+'%' Or Qty > {1}", Sql(Filter(P("Codice", FilterOperator.StartWith, "A"), notBetween), out _));
        }

        [Fact]
        public void NotIn_TwoValues_FirstOrNot_InSubGroupOrNot()
        {
            // NotIn becomes inequalities joined with and. It is expected to keep A02 B01 both
            // after another predicate and as the only member of a group.
            Assert.Equal("( Qty <> {0} and Qty <> {1} )", Sql(Filter(P("Qty", FilterOperator.NotIn, 5, 25)), out _));
            Assert.Equal("A02 B01", Codici(Filter(P("Qty", FilterOperator.From, 0), P("Qty", FilterOperator.NotIn, 5, 25))));
            Assert.Equal("A02 B01", Codici(Filter(Group(LogicalOperator.And, P("Qty", FilterOperator.NotIn, 5, 25)))));
        }
    }
}
