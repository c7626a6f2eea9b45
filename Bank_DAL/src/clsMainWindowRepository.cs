/*
 * Declares clsMainWindowRepository in Bank_DAL, a class with no members.
 */
using Bank_Common;
using Bank_Models.Models;
using Bank_DAL.Repository;
using Bank_Models;

namespace Bank_DAL
{
    public class clsMainWindowRepository
    {
    }
}
