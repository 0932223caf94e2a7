/*
 * An Account type with no members, so its instances carry no data.
 */
namespace FentaNia.Models
{
    public class Account
    {
    }
}
