namespace Bank_Common
{
    /// <summary>
    /// De vijf bewerkingen die elke repository van de DAL aanbiedt.
    /// </summary>
    public interface IRepository<T>
    {
        bool Insert(T entity);
        bool Update(T entity);
        bool Delete(T entity);
        IEnumerable<T> GetAll();
        T GetById(int id);
    }
}
