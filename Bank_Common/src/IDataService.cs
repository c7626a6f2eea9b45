namespace Bank_Common
{
    /// <summary>
    /// De bewerkingen die de view models via een data service op de repositories uitvoeren.
    /// </summary>
    public interface IDataService<T>
    {
        bool Insert(T entity);
        bool Update(T entity);
        bool Delete(T entity);
        IEnumerable<T> GetAll();
        T GetById(int id);
    }
}
