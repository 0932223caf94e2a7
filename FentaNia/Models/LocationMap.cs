/*
 * Declares LocationMap, a model class that has no members.
 */
namespace FentaNia.Models
{
    public class LocationMap
    {
    }
}
