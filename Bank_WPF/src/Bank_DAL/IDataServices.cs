/*
 * Gives each model type its own named interface over the generic IDataService<T>. None of them
 * adds members, so each offers exactly what IDataService<T> offers for its model, and they differ
 * only in the type argument they fix.
 */
using Bank_Common;
using Bank_Models;
using Bank_Models.Models;

namespace Bank_DAL
{
    // The data services through which the view models reach the repositories.
    public interface ICatDataService : IDataService<clsCatM> { }
    public interface ISubCatDataService : IDataService<clsSubCatM> { }
    public interface ILinkCatSubCatDataService : IDataService<clsLinkCatSubCatM> { }
    public interface IQueryDataService : IDataService<clsQueryM> { }
    public interface IPeriodeDataService : IDataService<clsPeriodeM> { }
    public interface ITypeRekDataService : IDataService<clsTypeRekM> { }
    public interface IVerrekendDataService : IDataService<clsVerrichtingM> { }
    public interface IVerrichtingTypeDataService : IDataService<clsVerrichtingTypeM> { }
    public interface IXXXXDataService : IDataService<clsXXXXM> { }
}
