/*
 * Builds a BusinessPartner from a name and adds it to the object scope of the shared current
 * context.
 */
using OpenAccess.Samples.Model;
using Telerik.OpenAccess;

namespace OpenAccess.Samples.Data.Repository
{
  public class CustomerRepository : BaseRepository, ICustomerRepository
  {
    public void CreateCustomer(string name)
    {
      BusinessPartner businessPartner = new BusinessPartner();
      businessPartner.Name = name;

      // The object is only added to the scope here; nothing in this method commits it.
      this.Context.ObjectScope.Add(businessPartner);
    }
  }

  public interface ICustomerRepository
  {
    void CreateCustomer(string name);
  }
}
