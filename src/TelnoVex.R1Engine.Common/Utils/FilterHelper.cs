/*
 * Turns a FilterContract's predicates into a where clause. Each predicate has a field name, an
 * operator, values, a logical connector and an optional nested subgroup. One entry point parses
 * the clause with System.Linq.Dynamic.Core into a typed lambda over TEntity. The other returns
 * SQL-style text with {N} placeholders, together with its parameter list. Both walk the predicates
 * in order: an element composer appends one " connector field comparison " fragment per predicate,
 * and a group composer recurses into subgroups inside parentheses. All of them share one
 * StringBuilder and one parameter list, passed by ref, and the list's count always gives the next
 * placeholder number.
 */
using TelnoVex.R1Engine.Common.Contracts.Requests;
using TelnoVex.R1Engine.Common.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using System.Text;

namespace TelnoVex.R1Engine.Common.Utils
{
  /// <summary>
  /// Both public methods are extension methods on FilterContract. They differ only in the text
  /// syntax they produce and in whether that text is parsed or returned.
  /// </summary>
  public static class FilterHelper
  {
    /// <summary>
    ///     Construye la clausula Where para linq2Dynamic
    /// </summary>
    public            static Expression<Func<TEntity, bool>> BuildDynamicWhereClause<TEntity>(this FilterContract filter)
      where TEntity : class, new()
    {
      // The text is in Dynamic LINQ syntax: each field is written as @FieldName and each value as
      // @N, where N is that value's index in pars. pars becomes the values array handed to the
      // parser.
      var sb     = new StringBuilder();
      var pars   = new List<object>();

      // A null filter or a null predicate list leaves sb empty, so the method falls through to the
      // always-true clause below.
      if (filter != null           &&
          filter.Predicates != null)
        foreach (var item in filter.Predicates)
        {
          // A predicate with a blank FilterName adds no comparison of its own but can still carry
          // a subgroup. When it has both, its LogicalOperator connects both parts.
          if (!string.IsNullOrWhiteSpace(item.FilterName))
            ComposeWhereElement(ref sb,
                                item,
                                ref pars);

          // The subgroup is written as " op ( ... ) ". The group composer strips the connector of
          // its own first fragment, so the text inside the parenthesis starts directly with a
          // comparison.
          if (item.SubGroup != null &&
              item.SubGroup.Count   > 0)
          {
            sb.Append($" {item.LogicalOperator} ( ");
            ComposeWhereGroup(ref sb,
                              item.SubGroup,
                              ref pars);
            sb.Append(" ) ");
          }
        }

      // Every fragment begins with " {LogicalOperator} ", and the first one has nothing to its
      // left, so five characters are cut. With a connector that prints as and, this is exactly "
      // and ". Example: " and @Age > @0  and @Name.StartsWith(@1) " becomes "@Age > @0  and
      // @Name.StartsWith(@1) " with pars [30, "Jo"].
      if (sb.Length > 0)
        sb = sb.Remove(0,
                       5);

      // When nothing was emitted, "1=1 " gives the parser a condition that is true for every
      // entity, so the returned lambda keeps every entity.
      if (sb.Length == 0)
        sb.Append("1=1 ");

      // ParseLambda resolves the identifiers against TEntity's members and binds each @N to
      // pars[N]. A field name that TEntity lacks makes the parse throw.
      var retF = DynamicExpressionParser.ParseLambda(typeof(TEntity),
                                                     typeof(bool),
                                                     sb.ToString(),
                                                     pars.ToArray());

      // ParseLambda returns an untyped LambdaExpression. The cast holds because the parameter type
      // and the result type were fixed above as TEntity and bool.
      return (Expression<Func<TEntity, bool>>)retF;
    }

    /// <summary>
    /// Walks the predicates the same way as BuildDynamicWhereClause but writes SQL-style text ("=",
    /// "&lt;&gt;", "is null", "like") with {N} placeholders. Instead of parsing, it returns the
    /// text and the parameter list together.
    /// </summary>
    public static QueryWhereString BuildDynamicWhereStringClause<TEntity>(this FilterContract filter)
      where TEntity : class, new()
    {
      var sb   = new StringBuilder();
      // pars is returned as Parameters, and its index order is what the {N} placeholders in the
      // text refer to.
      var pars = new List<object>();

      if (filter != null           &&
          filter.Predicates != null)
        foreach (var item in filter.Predicates)
        {
          if (!string.IsNullOrWhiteSpace(item.FilterName))
            ComposeWhereStringElement(ref sb,
                                      item,
                                      ref pars);

          if (item.SubGroup != null &&
              item.SubGroup.Count   > 0)
          {
            sb.Append($" {item.LogicalOperator} ( ");
            ComposeWhereStringGroup(ref sb,
                                    item.SubGroup,
                                    ref pars);
            sb.Append(" ) ");
          }
        }

      // The same five-character cut removes the first connector. For example, " and Age > {0}  and
      // Name like {1}+'%' " becomes "Age > {0}  and Name like {1}+'%' ".
      if (sb.Length > 0)
        sb = sb.Remove(0,
                       5);

      // With nothing emitted, the returned text is the true condition "1=1 " and Parameters stays
      // empty.
      if (sb.Length == 0)
        sb.Append("1=1 ");

      QueryWhereString retF =
        new()
        {
          WhereClauseString = sb.ToString(),
          Parameters        = pars
        };

      return retF;
    }


    /// <summary>
    /// Appends one predicate as SQL-style text and adds its values to parList. The cases differ in
    /// the comparison they write and in how many values they consume. An operator with no case here
    /// appends nothing and adds no parameter.
    /// </summary>
    private static void ComposeWhereStringElement(ref StringBuilder      sb,
                                            Predicate      predicate,
                                            ref List<object> parList)
    {
      // A null predicate leaves both the text and the parameter list unchanged.
      if (predicate == null)
        return;

      // sb and parList are ref parameters, so a replacement created here reaches the caller. The
      // shown callers always pass non-null ones.
      if (sb == null)
        sb = new StringBuilder();

      if (parList == null)
        parList = new List<object>();

      // Placeholder numbers continue from the values already collected. A predicate that follows
      // two one-value predicates starts at {2}. parN is raised after each added value, so it
      // always equals the index that value gets.
      var parN = parList.Count;
      
      var        expString = string.Empty;
      Type       valueTyp  = null;
      object     filterValue;

      switch (predicate.Operator)
      {
        case FilterOperator.Equal:
          filterValue = predicate.FilterValues.FirstOrDefault();

          if (filterValue != null)
          {
            valueTyp = filterValue.GetType();
            // The number is concatenated into the format string before formatting, so the doubled
            // braces come out as literal braces. With parN 3, " {0} {1} = {{3}} " formats to " and
            // Age = {3} ".
            sb.AppendFormat(" {0} {1} = {{" + parN + "}} ",
                            predicate.LogicalOperator,
                            predicate.FilterName);
            parN++;
            // Converting the value to its own runtime type leaves it as it was. The list keeps
            // exactly one entry per placeholder written.
            parList.Add(Convert.ChangeType(filterValue,
                                           valueTyp));
          }
          else
          {
            // A null value is written as "is null" with no placeholder, so no parameter is added
            // and parN does not move.
            sb.AppendFormat(" {0} {1} is null",
                            predicate.LogicalOperator,
                            predicate.FilterName,
                            parN);
          }

          break;

        case FilterOperator.NotEqual:
          filterValue = predicate.FilterValues.FirstOrDefault();

          if (filterValue != null)
          {
            valueTyp = filterValue.GetType();
            sb.AppendFormat(" {0} {1} <> {{" + parN + "}} ",
                            predicate.LogicalOperator,
                            predicate.FilterName);
            parN++;
            parList.Add(Convert.ChangeType(filterValue,
                                           valueTyp));
          }
          else
          {
            // A null value for NotEqual becomes "is not null" and also consumes no parameter.
            sb.AppendFormat(" {0} {1} is not null",
                            predicate.LogicalOperator,
                            predicate.FilterName);
          }

          break;

        case FilterOperator.Greater:
          // For the single-value comparisons the first value supplies the type. An empty list or a
          // null first value leaves valueTyp null, and Convert.ChangeType then throws
          // ArgumentNullException because it needs a target type.
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();
          sb.AppendFormat(" {0} {1} > {{" + parN + "}} ",
                          predicate.LogicalOperator,
                          predicate.FilterName);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));

          break;

        case FilterOperator.Lower:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();

          sb.AppendFormat(" {0} {1} < {{" + parN + "}} ",
                          predicate.LogicalOperator,
                          predicate.FilterName);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));

          break;

        case FilterOperator.From:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();

          sb.AppendFormat(" {0} {1} >= {{" + parN + "}} ",
                          predicate.LogicalOperator,
                          predicate.FilterName);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));

          break;

        case FilterOperator.To:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();
          sb.AppendFormat(" {0} {1} <= {{" + parN + "}} ",
                          predicate.LogicalOperator,
                          predicate.FilterName);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));

          break;

        case FilterOperator.StartWith:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();
          // The wildcard is concatenated in the expression ({N}+'%') rather than stored in the
          // value, so the parameter keeps the caller's text as given.
          sb.AppendFormat(" {0} {1} like {{" + parN + "}}+'%' ",
                          predicate.LogicalOperator,
                          predicate.FilterName);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));

          break;

        case FilterOperator.NotStartWith:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();

          sb.AppendFormat(" {0} {1} not like {{" + parN + "}}+'%' ",
                          predicate.LogicalOperator,
                          predicate.FilterName);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));

          break;

        case FilterOperator.EndWith:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();

          // EndWith puts the wildcard in front ('%'+{N}), and Contain puts one on each side. The
          // Not variants keep the same pattern and only switch to "not like".
          sb.AppendFormat(" {0} {1} like '%'+{{" + parN + "}} ",
                          predicate.LogicalOperator,
                          predicate.FilterName);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));

          break;

        case FilterOperator.NotEndWith:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();

          sb.AppendFormat(" {0} {1} not like '%'+{{" + parN + "}} ",
                          predicate.LogicalOperator,
                          predicate.FilterName);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));

          break;

        case FilterOperator.Contain:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();
          sb.AppendFormat(" {0} {1} like '%'+{{" + parN + "}}+'%' ",
                          predicate.LogicalOperator,
                          predicate.FilterName);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));

          break;

        case FilterOperator.NotContain:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();
          sb.AppendFormat(" {0} {1} not like '%'+{{" + parN + "}}+'%' ",
                          predicate.LogicalOperator,
                          predicate.FilterName);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));

          break;

        case FilterOperator.Between:
          // The type comes from the first non-null value, so an open lower bound still yields a
          // type. Both bounds are converted to it. For example, [null, 100] gives an int type and
          // only the upper comparison.
          valueTyp = predicate.FilterValues.FirstOrDefault(v => v != null)?.GetType();
          expString = string.Empty;

          // With both bounds the text becomes " and (Price >= {0}  and Price <= {1}) ". With only
          // the lower bound, the else branch adds the closing parenthesis. With neither bound,
          // nothing is appended.
          if (predicate.FilterValues.Count > 0 &&
              predicate.FilterValues[0]    != null)
          {
            expString = string.Format(" {0} ({1} >= {{" + parN + "}} ",
                                      predicate.LogicalOperator,
                                      predicate.FilterName);
            parN++;
            parList.Add(Convert.ChangeType(predicate.FilterValues[0],
                                           valueTyp));
          }

          if (predicate.FilterValues.Count > 1 &&
              predicate.FilterValues[1]    != null)
          {
            // An empty expString means there was no lower bound. The upper comparison then carries
            // the predicate's connector itself and opens no parenthesis.
            if (string.IsNullOrEmpty(expString))
              expString = string.Format(" {0} {1} <= {{" + parN + "}} ",
                                        predicate.LogicalOperator,
                                        predicate.FilterName);
            else
              expString = string.Format(" {0} and {1} <= {{" + parN + "}}) ",
                                        expString,
                                        predicate.FilterName);
            parN++;
            parList.Add(Convert.ChangeType(predicate.FilterValues[1],
                                           valueTyp));
          }
          else if (!string.IsNullOrEmpty(expString))
            expString += ") ";

          // Whatever combination of bounds was present, the finished fragment goes into sb in a
          // single append.
          sb.Append(expString);

          break;

        case FilterOperator.NotBetween:
          // Matches values outside the range: "< lower or > upper" is kept inside one parenthesis
          // so the or stays within this predicate. For example, [10, 20] gives " and (Qty < {0}
          // or Qty > {1} ) ". A single bound reduces to one comparison without parentheses.
          valueTyp  = predicate.FilterValues.FirstOrDefault(v => v != null)?.GetType();
          expString = string.Empty;

          if (predicate.FilterValues.Count > 0 &&
              predicate.FilterValues[0]    != null)
          {
            expString = string.Format(" {0} ({1} < {{" + parN + "}} ",
                                      predicate.LogicalOperator,
                                      predicate.FilterName);
            parN++;
            parList.Add(Convert.ChangeType(predicate.FilterValues[0],
                                           valueTyp));
          }

          if (predicate.FilterValues.Count > 1 &&
              predicate.FilterValues[1]    != null)
          {
            if (string.IsNullOrEmpty(expString))
              expString = string.Format(" {0} {1} > {{" + parN + "}}  ",
                                        predicate.LogicalOperator,
                                        predicate.FilterName);
            else
              expString = string.Format(" {0} or {1} > {{" + parN + "}} ) ",
                                        expString,
                                        predicate.FilterName);
            parN++;
            parList.Add(Convert.ChangeType(predicate.FilterValues[1],
                                           valueTyp));
          }
          else if (!string.IsNullOrEmpty(expString))
            expString += ") ";

          sb.Append(expString);

          break;

        // Each value becomes one equality, joined by or inside a parenthesis. A null value becomes
        // "is null" with no parameter. Each non-null value keeps its own runtime type, so the list
        // may hold mixed types.
        case FilterOperator.In:
          var inString = new StringBuilder();
          inString.AppendFormat(" {0} ( ",
                                predicate.LogicalOperator);

          foreach (var value in predicate.FilterValues)
            if (value != null)
            {
              inString.AppendFormat(" {0} = {{" + parN + "}} or ",
                                    predicate.FilterName);
              parN++;
              parList.Add(Convert.ChangeType(value,
                                             value.GetType()));
            }
            else
            {
              inString.AppendFormat(" {0} is null or ",
                                    predicate.FilterName,
                                    parN);
            }

          // Each term ends with " or ", so cutting three characters drops the last "or " and
          // leaves its space. For example, [1, null] gives " and (  Code = {0} or  Code is null  )
          // ".
          inString.Remove(inString.Length - 3,
                          3);
          inString.Append(" ) ");
          sb.Append(inString);

          break;

        // Every value rules out one match, and the terms are joined by and. A null value becomes
        // "is not null" with no parameter. Each non-null value is converted to its own type.
        case FilterOperator.NotIn:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();
          expString = string.Empty;
          expString = string.Format(" {0} ( ",
                                    predicate.LogicalOperator);

          foreach (var value in predicate.FilterValues)
            if (value != null)
            {
              expString = string.Format("{0} {1} <> {{" + parN + "}} and ",
                                        expString,
                                        predicate.FilterName);
              parN++;
              parList.Add(Convert.ChangeType(value,
                                             value.GetType()));
            }
            else
            {
              expString = string.Format("{0} {1} is not null and ",
                                        expString,
                                        predicate.FilterName);
            }

          // Each term ends with " and ", exactly the five characters cut here. For example, ["A",
          // "B"] gives " and (  Code <> {0} and  Code <> {1} ) ".
          expString = expString.Remove(expString.Length - 5,
                                       5);
          expString += " ) ";
          sb.Append(expString);

          break;
      }
    }

    private static void ComposeWhereElement(ref StringBuilder      sb,
                                            Predicate      predicate,
                                            ref List<object> parList)
    {
      if (predicate == null)
        return;

      if (sb == null)
        sb = new StringBuilder();

      if (parList == null)
        parList = new List<object>();

      // As in the SQL-style composer, numbering continues from the list count, so @N always
      // indexes the value added for it.
      var parN = parList.Count;

      var        expString = string.Empty;
      Type       valueTyp  = null;
      object     filterValue;

      switch (predicate.Operator)
      {
        case FilterOperator.Equal:
          filterValue = predicate.FilterValues.FirstOrDefault(); 

          if (filterValue != null)
          {
            valueTyp = filterValue.GetType();
            // With parN 2 and a connector printing as and, this appends " and @Status = @2 ", and
            // the parser binds @2 to parList[2].
            sb.AppendFormat(" {0} @{1} = @{2} ",
                          predicate.LogicalOperator,
                          predicate.FilterName,
                          parN);
            parN++;
            parList.Add(Convert.ChangeType(filterValue,
                                           valueTyp));
          }
          else
          {
            // A null value compares the member directly with null and adds no parameter.
            sb.AppendFormat(" {0} @{1} == null",
                          predicate.LogicalOperator,
                          predicate.FilterName,
                          parN);
          }
          break;

        case FilterOperator.NotEqual:
          filterValue = predicate.FilterValues.FirstOrDefault();

          if (filterValue != null)
          {
            valueTyp = filterValue.GetType();
            sb.AppendFormat(" {0} @{1} <> @{2} ",
                          predicate.LogicalOperator,
                          predicate.FilterName,
                          parN);
            parN++;
            parList.Add(Convert.ChangeType(filterValue,
                                           valueTyp));
          }
          else
          {
            sb.AppendFormat(" {0} @{1} != null",
                          predicate.LogicalOperator,
                          predicate.FilterName,
                          parN);
          }
          break;

        case FilterOperator.Greater:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();
          sb.AppendFormat(" {0} @{1} > @{2} ",
                          predicate.LogicalOperator,
                          predicate.FilterName,
                          parN);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));

          break;

        case FilterOperator.Lower:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();
          
          sb.AppendFormat(" {0} @{1} < @{2} ",
                          predicate.LogicalOperator,
                          predicate.FilterName,
                          parN);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));
          
          break;

        case FilterOperator.From:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();
          
          sb.AppendFormat(" {0} @{1} >= @{2} ",
                          predicate.LogicalOperator,
                          predicate.FilterName,
                          parN);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));
          
          break;

        case FilterOperator.To:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();
          sb.AppendFormat(" {0} @{1} <= @{2} ",
                          predicate.LogicalOperator,
                          predicate.FilterName,
                          parN);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));
          
          break;

        case FilterOperator.StartWith:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();
          // The method call is resolved on the member's type at parse time, and the value is
          // passed as its argument.
          sb.AppendFormat(" {0} @{1}.StartsWith(@{2}) ",
                          predicate.LogicalOperator,
                          predicate.FilterName,
                          parN);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));
          break;

        case FilterOperator.NotStartWith:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();
          
          // The leading ! negates the call's result, giving the negated form with the same
          // argument.
          sb.AppendFormat(" {0} !@{1}.StartsWith(@{2}) ",
                          predicate.LogicalOperator,
                          predicate.FilterName,
                          parN);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));
          break;

        case FilterOperator.EndWith:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();
          sb.AppendFormat(" {0} @{1}.EndsWith(@{2}) ",
                          predicate.LogicalOperator,
                          predicate.FilterName,
                          parN);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));
          break;

        case FilterOperator.NotEndWith:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();
          sb.AppendFormat(" {0} !@{1}.EndsWith(@{2}) ",
                          predicate.LogicalOperator,
                          predicate.FilterName,
                          parN);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));
          break;

        case FilterOperator.Contain:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();
          sb.AppendFormat(" {0} @{1}.Contains(@{2}) ",
                          predicate.LogicalOperator,
                          predicate.FilterName,
                          parN);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));
          break;
        // Matches when the member contains any of the values. It writes one Contains term per
        // value, joined by OR inside one parenthesis. For example, ["ab", "cd"] starting at parN 1
        // give " and (  @Name.Contains(@1) OR @Name.Contains(@2)  ) ".
        case FilterOperator.ContainConcat:
          List<object>paramTemp=new List<object>();
          List<string> orList= new List<string>();

          // The lambda writes to the captured parN and valueTyp, so the numbering carries on
          // across values and after this case.
          predicate.FilterValues.ForEach(filterVal =>
            {
              // The type is taken from each value in turn, not from the first one, so every value
              // is converted to its own runtime type.
              valueTyp = filterVal?.GetType();
              orList.Add(string.Format(" @{0}.Contains(@{1}) ",
                                       predicate.FilterName,
                                       parN));
              // The value is formatted into text and converted back to its own runtime type, so
              // string values pass through unchanged. A null value gives a null target type, and
              // Convert.ChangeType throws.
              paramTemp.Add(Convert.ChangeType($"{filterVal}",
                                           valueTyp));
              parN++;
            });

          // The parameters are gathered first and added together after the loop. Their order still
          // matches the placeholder numbers because both come from the same iteration.
          parList.AddRange(paramTemp);

          expString = string.Format(" {0} ( ##EXP## ) ",
                            predicate.LogicalOperator);
          // With several values the terms are joined by OR. Each term already has spaces around
          // it, so the joined text stays separated.
          if (orList.Count > 1)
          {
            expString = expString.Replace("##EXP##", string.Join("OR", orList));
          }
          else
          {
            // A single value is inserted as it is. An empty value list leaves orList empty, and
            // First throws InvalidOperationException.
            expString = expString.Replace("##EXP##", orList.First());
          }
          sb.Append(expString);
          break;

        case FilterOperator.NotContain:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();
          sb.AppendFormat(" {0} !@{1}.Contains(@{2}) ",
                          predicate.LogicalOperator,
                          predicate.FilterName,
                          parN);
          parN++;
          parList.Add(Convert.ChangeType(predicate.FilterValues.FirstOrDefault(),
                                         valueTyp));
          break;

        // Same bound handling as the SQL-style Between. For example, [5, 9] at parN 0 gives " and
        // (@Price >= @0  and @Price <= @1) ". A missing lower bound yields a bare " and @Price <=
        // @0 ".
        case FilterOperator.Between:
          valueTyp = predicate.FilterValues.FirstOrDefault(v => v != null)?.GetType();
          expString = string.Empty;

          if (predicate.FilterValues.Count > 0 &&
              predicate.FilterValues[0]    != null)
          {
            expString = string.Format(" {0} (@{1} >= @{2} ",
                                      predicate.LogicalOperator,
                                      predicate.FilterName,
                                      parN);
            parN++;
            parList.Add(Convert.ChangeType(predicate.FilterValues[0],
                                           valueTyp));
          }

          if (predicate.FilterValues.Count > 1 &&
              predicate.FilterValues[1]    != null)
          {
            // No lower bound means the upper comparison carries the predicate's connector and
            // opens no parenthesis.
            if (string.IsNullOrEmpty(expString))
              expString = string.Format(" {0} @{1} <= @{2} ",
                                        predicate.LogicalOperator,
                                        predicate.FilterName,
                                        parN);
            else
              expString = string.Format(" {0} and @{1} <= @{2}) ",
                                        expString,
                                        predicate.FilterName,
                                        parN);
            parN++;
            parList.Add(Convert.ChangeType(predicate.FilterValues[1],
                                           valueTyp));
          }
          else if (!string.IsNullOrEmpty(expString))
            expString += ") ";

          sb.Append(expString);

          break;

        // Outside the range: "< lower or > upper" is grouped in one parenthesis. The type comes
        // from the first non-null value, and both bounds are converted to it.
        case FilterOperator.NotBetween:
          valueTyp = predicate.FilterValues.FirstOrDefault(v => v != null)?.GetType();
          expString = string.Empty;

          if (predicate.FilterValues.Count > 0 &&
              predicate.FilterValues[0]    != null)
          {
            expString = string.Format(" {0} (@{1} < @{2} ",
                                      predicate.LogicalOperator,
                                      predicate.FilterName,
                                      parN);
            parN++;
            parList.Add(Convert.ChangeType(predicate.FilterValues[0],
                                           valueTyp));
          }

          if (predicate.FilterValues.Count > 1 &&
              predicate.FilterValues[1]    != null)
          {
            // Only an upper bound reduces this to a single "greater than" comparison with the
            // predicate's own connector.
            if (string.IsNullOrEmpty(expString))
              expString = string.Format(" {0} @{1} > @{2} ",
                                        predicate.LogicalOperator,
                                        predicate.FilterName,
                                        parN);
            else
              expString = string.Format(" {0} or @{1} > @{2}) ",
                                        expString,
                                        predicate.FilterName,
                                        parN);
            parN++;
            parList.Add(Convert.ChangeType(predicate.FilterValues[1],
                                           valueTyp));
          }
          else if (!string.IsNullOrEmpty(expString))
            expString += ") ";

          sb.Append(expString);

          break;

        // Each value adds " @Name = @N or ", and a null adds " @Name == null or " with no
        // parameter. All terms sit in one parenthesis after the connector.
        case FilterOperator.In:
          var inString = new StringBuilder();
          inString.AppendFormat(" {0} ( ",
                                predicate.LogicalOperator);

          foreach (var value in predicate.FilterValues)
            if (value != null)
            {
              inString.AppendFormat(" @{0} = @{1} or ",
                                    predicate.FilterName,
                                    parN);
              parN++;
              parList.Add(Convert.ChangeType(value,
                                             value.GetType()));
            }
            else
            {
              inString.AppendFormat(" @{0} == null or ",
                                    predicate.FilterName,
                                    parN);
            }

          // Cutting three characters removes the last "or " before the closing parenthesis, as in
          // the SQL-style In case.
          inString.Remove(inString.Length - 3,
                          3);
          inString.Append(" ) ");
          sb.Append(inString);

          break;

        // Each non-null value adds a "!=" term, and a null adds "!= null". Terms are joined by and
        // inside one parenthesis.
        case FilterOperator.NotIn:
          valueTyp = predicate.FilterValues.FirstOrDefault()?.GetType();
          expString = string.Empty;
          expString = string.Format(" {0} ( ",
                                    predicate.LogicalOperator);

          foreach (var value in predicate.FilterValues)
            if (value != null)
            {
              expString = string.Format("{0} @{1} != @{2} and ",
                                        expString,
                                        predicate.FilterName,
                                        parN);
              parN++;
              parList.Add(Convert.ChangeType(value,
                                             value.GetType()));
            }
            else
            {
              expString = string.Format("{0} @{1} != null and ",
                                        expString,
                                        predicate.FilterName,
                                        parN);
            }

          // Each term ends with " and ", so cutting five characters removes the final joiner
          // before the closing parenthesis is appended.
          expString = expString.Remove(expString.Length - 5,
                                       5);
          expString += " ) ";
          sb.Append(expString);

          break;
      }
    }
    /// <summary>
    /// Writes the predicates of one subgroup into sb, recursing for deeper subgroups, and then
    /// drops the connector of the group's first fragment. The caller has already written " op ( "
    /// and writes " ) " afterwards.
    /// </summary>
    private static void ComposeWhereGroup(ref StringBuilder      sb,
                                          List<Predicate> predicates,
                                          ref List<object> parList)
    {
      if (predicates == null)
        return;
      if (predicates.Count == 0)
        return;

      if (sb == null)
        sb = new StringBuilder();

      if (parList == null)
        parList = new List<object>();

      // initL marks where this group's text begins, which is where its first fragment's connector
      // starts. For example, " and ( " followed by " and @A > @0 " becomes " and ( @A > @0 " after
      // the cut.
      var initL = sb.Length;

      foreach (var item in predicates)
      {
        if (!string.IsNullOrWhiteSpace(item.FilterName))
          ComposeWhereElement(ref sb,
                              item,
                              ref parList);

        // Unlike the top level, SubGroup is read here without a null check, so every predicate
        // inside a group needs a non-null list, even an empty one.
        if (item.SubGroup.Count > 0)
        {
          sb.Append($" {item.LogicalOperator} ( ");
          ComposeWhereGroup(ref sb,
                            item.SubGroup,
                            ref parList);
          sb.Append(" ) ");
        }
      }

      // The cut assumes at least five characters were appended since initL. StringBuilder.Remove
      // throws ArgumentOutOfRangeException when the range runs past the end.
      sb = sb.Remove(initL, 5);
    }

    /// <summary>
    /// The SQL-style twin of ComposeWhereGroup: the same initL bookkeeping, the same five-character
    /// cut and the same need for a non-null SubGroup. Elements are composed with
    /// ComposeWhereStringElement.
    /// </summary>
    private static void ComposeWhereStringGroup(ref StringBuilder      sb,
                                          List<Predicate> predicates,
                                          ref List<object> parList)
    {
      if (predicates == null)
        return;
      if (predicates.Count == 0)
        return;

      if (sb == null)
        sb = new StringBuilder();

      if (parList == null)
        parList = new List<object>();

      // Records where the group's text starts, so the connector of its first fragment can be cut
      // after the loop.
      var initL = sb.Length;

      foreach (var item in predicates)
      {
        if (!string.IsNullOrWhiteSpace(item.FilterName))
          ComposeWhereStringElement(ref sb,
                              item,
                              ref parList);

        if (item.SubGroup.Count > 0)
        {
          sb.Append($" {item.LogicalOperator} ( ");
          ComposeWhereStringGroup(ref sb,
                            item.SubGroup,
                            ref parList);
          sb.Append(" ) ");
        }
      }

      // Strips the first fragment's " {LogicalOperator} ", leaving the text inside the parenthesis
      // to start with a comparison or a nested " ( ".
      sb = sb.Remove(initL, 5);
    }
  }
}
