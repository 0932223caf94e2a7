/*
 * Loads organizers, exhibitors, sponsors and partners, and single companies, from the REST
 * service. The list methods identify the caller by PersonId when the participant id is non-zero
 * and by DeviceId otherwise, and return an empty collection on a non-success status and null on
 * any exception. Sponsor and partner lists arrive as groups, and each group takes its heading from
 * its first company. The single-company methods return null for both kinds of failure, so callers
 * cannot tell an error status from an exception.
 */
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace FentaNia.Models
{
    public class CompanyREST
    {
        /// <summary>
        /// Returns the organizers as a flat collection, with no grouping or further processing of
        /// the items.
        /// </summary>
        public async Task<ObservableCollection<Company>> LoadOrganizersListAsync()
        {
            ObservableCollection<Company> organizerList = new ObservableCollection<Company>();

            try
            {
                HttpClient client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;
                // A ParticipantId of 0 means no logged-in participant, so the device id is sent
                // instead; e.g. participant 15 gives ?PersonId=15, while participant 0 gives
                // ?DeviceId= followed by App.DeviceId.
                string parameters = App.userinfo.ParticipantId != 0 ? "PersonId=" + App.userinfo.ParticipantId.ToString()
                    : "DeviceId=" + App.DeviceId.ToString();

                // The query carries a single key after "?", so any further parameter would have to
                // be joined with "&".
                Uri uri = new Uri(string.Format(App.RestUrlBase + "Company/GetOrganizers/?" + parameters, string.Empty));
                HttpResponseMessage response = await client.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    // A reply over 256000 bytes throws inside GetAsync and so ends in null, not in
                    // an empty list.
                    organizerList = JsonConvert.DeserializeObject<ObservableCollection<Company>>(content);

                }

                return organizerList;

            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Same request and results as LoadOrganizersListAsync, from the exhibitors endpoint.
        /// </summary>
        public async Task<ObservableCollection<Company>> LoadExhibitorListAsync()
        {
            ObservableCollection<Company> exhibitorsList = new ObservableCollection<Company>();

            try
            {
                HttpClient client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;
                string parameters = App.userinfo.ParticipantId != 0 ? "PersonId=" + App.userinfo.ParticipantId.ToString()
                    : "DeviceId=" + App.DeviceId.ToString();

                Uri uri = new Uri(string.Format(App.RestUrlBase + "Company/GetExhibitors/?" + parameters, string.Empty));
                HttpResponseMessage response = await client.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    exhibitorsList = JsonConvert.DeserializeObject<ObservableCollection<Company>>(content);

                }

                return exhibitorsList;

            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Deserializes the sponsors already grouped by the server, then labels each group.
        /// </summary>
        public async Task<ObservableCollection<CompanyGroup>> LoadSponsorListAsync()
        {
            ObservableCollection<CompanyGroup> sponsorList = new ObservableCollection<CompanyGroup>();

            try
            {
                HttpClient client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;
                string parameters = App.userinfo.ParticipantId != 0 ? "PersonId=" + App.userinfo.ParticipantId.ToString()
                    : "DeviceId=" + App.DeviceId.ToString();

                Uri uri = new Uri(string.Format(App.RestUrlBase + "Company/GetSponsors/?" + parameters, string.Empty));
                HttpResponseMessage response = await client.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    sponsorList = JsonConvert.DeserializeObject<ObservableCollection<CompanyGroup>>(content);

                    // The inner loop stops after the first company, so only that company's Group
                    // is copied; e.g. a group whose first item has Group "Gold" is headed "Gold"
                    // whatever the others hold, and an empty group keeps a null heading.
                    foreach (CompanyGroup companyGroup in sponsorList)
                    {
                        foreach (Company company in companyGroup)
                        {
                            companyGroup.Group = company.Group;
                            break;
                        }
                    }
                }

                return sponsorList;

            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Same as LoadSponsorListAsync, including the first-company heading, from the partners
        /// endpoint.
        /// </summary>
        public async Task<ObservableCollection<CompanyGroup>> LoadPartnerListAsync()
        {
            ObservableCollection<CompanyGroup> partnerList = new ObservableCollection<CompanyGroup>();

            try
            {
                HttpClient client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;
                string parameters = App.userinfo.ParticipantId != 0 ? "PersonId=" + App.userinfo.ParticipantId.ToString()
                    : "DeviceId=" + App.DeviceId.ToString();

                Uri uri = new Uri(string.Format(App.RestUrlBase + "Company/GetPartners/?" + parameters, string.Empty));
                HttpResponseMessage response = await client.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    partnerList = JsonConvert.DeserializeObject<ObservableCollection<CompanyGroup>>(content);

                    foreach (CompanyGroup companyGroup in partnerList)
                    {
                        foreach (Company company in companyGroup)
                        {
                            companyGroup.Group = company.Group;
                            break;
                        }
                    }
                }

                return partnerList;

            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Fetches one company by id, which goes in the path with no PersonId or DeviceId; returns
        /// null when the status is not a success or anything throws, and also when the body is JSON
        /// null.
        /// </summary>
        public async Task<Company> LoadOneCompanyAsync(int CompanyId)
        {
            try
            {
                HttpClient client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;

                Uri uri = new Uri(string.Format(App.RestUrlBase + "Company/GetOneCompany/" + CompanyId.ToString(), string.Empty));
                HttpResponseMessage response = await client.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<Company>(content);
                }

                return null;

            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Same as LoadOneCompanyAsync, from the partner endpoint.
        /// </summary>
        public async Task<Company> LoadOnePartnerAsync(int CompanyId)
        {
            try
            {
                HttpClient client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;

                Uri uri = new Uri(string.Format(App.RestUrlBase + "Company/GetOnePartner/" + CompanyId.ToString(), string.Empty));
                HttpResponseMessage response = await client.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<Company>(content);
                }

                return null;

            }
            catch (Exception e)
            {
                return null;
            }
        }
    }
}
