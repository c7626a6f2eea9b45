/*
 * Declares one repository interface per model type. Each one only fixes IRepository's type
 * argument, so a repository class can be referenced through its own interface without adding any
 * members.
 */
using Bank_Common;
using Bank_Models;
using Bank_Models.Models;

namespace Bank_DAL
{
    public interface ICatRepository : IRepository<clsCatM> { }
    public interface ISubCatRepository : IRepository<clsSubCatM> { }
    public interface IRekRepository : IRepository<clsRekM> { }
    public interface ITypeRekRepository : IRepository<clsTypeRekM> { }
    public interface IPeriodeRepository : IRepository<clsPeriodeM> { }
    public interface IQueryRepository : IRepository<clsQueryM> { }
    public interface IVerrekendRepository : IRepository<clsVerrichtingM> { }
    public interface IVerrichtingTypeRepository : IRepository<clsVerrichtingTypeM> { }
    public interface IXXXXRepository : IRepository<clsXXXXM> { }
}

namespace Bank_DAL.Repository
{
    /// <summary>
    /// Unlike the others, this interface lives in Bank_DAL.Repository, so callers need that
    /// namespace to name it.
    /// </summary>
    public interface ILinkCatSubCatRepository : IRepository<clsLinkCatSubCatM> { }
}
