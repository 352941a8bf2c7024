// Stand-in for the platform's Common module, which this module only calls: paging, the customers
// (each customer's token, its company and its users) and the company names, over in-memory data
// that the caller registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace TortaVia.NetTrmp.Common.Model
{
    /// <summary>
    /// One page of a search: PageIndex counts from 1, PageSize rows a page.
    /// </summary>
    public class PageInfo
    {
        public int PageIndex { get; set; } = 1;
        public int PageSize { get; set; } = 20;
    }
}

namespace TortaVia.NetTrmp.Common.BLL
{
    /// <summary>
    /// A customer of the platform: its token, the company it serves and that company's users.
    /// </summary>
    public class Customer
    {
        public static readonly List<Customer> Customers = new();

        public string CustomerToken { get; set; }
        public string CompanyId { get; set; }
        public string[] Usernames { get; set; } = Array.Empty<string>();

        public static Customer GetUserCustomer(string username)
        {
            return Customers.FirstOrDefault(c => c.Usernames.Contains(username));
        }

        public static Customer GetRelatedCustomer(string companyId)
        {
            return Customers.FirstOrDefault(c => c.CompanyId == companyId);
        }

        public static string GetUserCustomerTokenByUsername(string username)
        {
            return GetUserCustomer(username)?.CustomerToken;
        }

        public static string GetUserCustomerTokenByCompany(string companyId)
        {
            return GetRelatedCustomer(companyId)?.CustomerToken;
        }
    }

    /// <summary>
    /// The companies' names by id.
    /// </summary>
    public static class Company
    {
        public static readonly Dictionary<string, string> Names = new();

        public static string GetCompanyNameByID(string companyId)
        {
            return Names.GetValueOrDefault(companyId);
        }
    }

    /// <summary>
    /// Rows that the caller registers for one customer, as that customer's own database holds them.
    /// </summary>
    public sealed class CustomerData<T>
    {
        private readonly List<(string CustomerToken, T Row)> rows = new();

        public void Add(string customerToken, T row)
        {
            rows.Add((customerToken, row));
        }

        public IEnumerable<T> Of(string customerToken)
        {
            return rows.Where(r => r.CustomerToken == customerToken).Select(r => r.Row);
        }
    }
}
