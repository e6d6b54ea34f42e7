using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace TelnoVex.R1Engine.Common.Data
{
    public static class Extensions
    {
        /// <summary>
        /// Builds x =&gt; true &amp;&amp; x.K1 == v1 &amp;&amp; ... from the dictionary. An empty
        /// dictionary returns every row.
        /// </summary>
        public static IQueryable<TEntity> WhereKeysEquals<TEntity>(
         this IQueryable<TEntity> source, IDictionary<string, object> keys)
         where TEntity : EntityBase
        {
            var entityParameter = Expression.Parameter(typeof(TEntity), "x");

            // The seed true gives AndAlso a left operand for the first key and keeps the lambda
            // valid with no keys.
            Expression lastEx = Expression.Constant(true);

            foreach (var key in keys)
            {
                MemberExpression prop = Expression.Property(entityParameter, key.Key);
                // The key must name a property of TEntity, or Expression.Property throws. The
                // constant takes the value's runtime type, so a boxed long against an int property
                // fails when the expression is built.
                lastEx = Expression.AndAlso(lastEx, Expression.Equal(prop, Expression.Constant(key.Value)));
            }

            var lambda = Expression.Lambda<Func<TEntity, bool>>(lastEx, entityParameter);
            return source.Where(lambda);
        }

    }

    public class QueryWhereString
    {
        public string WhereClauseString { get; set; }
        public List<object> Parameters { get; set; }
    }


    //Questa classe serve per rappresentare le informazioni di un campo utente associato a un contratto
    public class UserFieldSpecification
    {
        //Nome completo della entity
        public string EntityFullName { get; set; }
        //Nome della tabella associata
        public string TableName { get; set; }
        //Nome del DB a cui si accede
        public string DbInstance { get; set; }
        //Caption dell'attributo
        public string AttributeName { get; set; }

        //Tipo dell'attributo su DB
        public Enums.PropertyDataType AttributeDBType { get; set; }

        //Tipo dell'attributo sulla entity
        public Type AttributeEntityType { get; set; }
        //In caso di stringa, la lunghezza
        public int AttributeLength { get; set; }
        /// <summary>
        /// Starts false, and IsRequired starts false as well.
        /// </summary>
        public bool IsColumnCreated { get; set; } = false;
        public bool IsRequired { get; set; }= false;

    }

    public class UserTableSpecification
    {
        //Nome completo della tabella
        public string TableFullName { get; set; }
        //Nome della tabella associata
        public string TableName { get; set; }
        //Nome della tabella secondaria
        public string LinkedTable { get; set; }
        //Nome del campo della famelgia
        public string FatherKey { get; set; }
    }
}
