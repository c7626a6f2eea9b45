using Bank_DAL;
using Xunit;

// Several tests set the shared login state (CurrentUser, Common): they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bank.Tests
{
    /// <summary>
    /// The tests that reach the database: the program's test setting (CNTest), pointed at the local
    /// server by BANK_DB_SERVER, as stubs/mariadb/start.sh prints it.
    /// </summary>
    [CollectionDefinition("Database")]
    public class Database : ICollectionFixture<Database>
    {
        public Database()
        {
            Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("BANK_DB_SERVER")),
                "BANK_DB_SERVER is not set: run the tests through the README's command");
            DAC.MyConnectionString = Settings.Default.CNTest;
        }

        /// <summary>
        /// A name no earlier run has used.
        /// </summary>
        public static string Uniek(string begin) => begin + Guid.NewGuid().ToString("N")[..6];
    }
}
