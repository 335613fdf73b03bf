// Stands in for the maker's common library tallaViaCommon (not to be had): the entity, DAO and
// service bases that this project's classes derive from, with only the members they use.
using System;
using System.Collections.Generic;

namespace tallaViaCommon.Common.Entity
{
    /// <summary>
    /// 实体与其 ORM 类 TOrm 对应。
    /// </summary>
    public interface ICommonEntity<TOrm>
    {
    }
}

namespace tallaViaCommon.Common.Dao
{
    using tallaViaCommon.Common.Entity;

    /// <summary>
    /// 每个表的访问对象实现这五个方法，把实体与 ORM 行对应起来。
    /// </summary>
    public abstract class CommonDao<TEntity, TOrm> where TEntity : ICommonEntity<TOrm>
    {
        protected abstract string GetColumnName(string name);

        protected abstract string GetTableName();

        protected abstract TEntity ToEntity(TOrm orm);

        protected abstract TOrm ToOrm(TEntity entity);

        protected abstract List<String> GetColumnNames();
    }
}

namespace tallaViaCommon.Common.Service
{
    using tallaViaCommon.Common.Dao;
    using tallaViaCommon.Common.Entity;

    /// <summary>
    /// 服务绑定实体、ORM 类、数据库上下文类型与其访问对象。
    /// </summary>
    public abstract class CommonService<TEntity, TOrm, TDbContext> where TEntity : ICommonEntity<TOrm>
    {
        protected readonly CommonDao<TEntity, TOrm> dao;

        protected CommonService(CommonDao<TEntity, TOrm> dao)
        {
            this.dao = dao;
        }
    }
}
