/*
 * Exercises the HTTP API in memory through WebApplicationFactory, sharing one client across the
 * class. Every request goes through GetAsync, which sends the ApplicationId header and flattens
 * the reply to "status body", so one assertion checks both.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace GALREVAN.UserMng.Navigation.Apis.Tests
{
    // Runs against the shipped sample in src/identity.json.
    public class NavigationApiTests : IClassFixture<WebApplicationFactory<Startup>>
    {
        private const string App = "00000000-0000-0000-0000-000000000001";
        private const string Alice = "00000000-0000-0000-0000-0000000000c1";
        private const string Bob = "00000000-0000-0000-0000-0000000000c2";
        /// <summary>
        /// A prefix: appending a digit completes the entry id, so Entry + "1" ends in a1.
        /// </summary>
        private const string Entry = "/v1.0/navigations/00000000-0000-0000-0000-0000000000a";
        private readonly HttpClient _client;

        public NavigationApiTests(WebApplicationFactory<Startup> factory) => _client = factory.CreateClient();

        private async Task<string> GetAsync(string url, string applicationId = App)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            request.Headers.Add("ApplicationId", applicationId);
            var response = await _client.SendAsync(request);
            return (int)response.StatusCode + " " + await response.Content.ReadAsStringAsync();
        }

        [Fact]
        public async Task RootAnswersHelloWorld() => Assert.Equal("200 Hello World!", await GetAsync("/"));

        [Fact]
        public async Task UserSeesOnlyTheEntriesTheirRightsOpen()
        {
            // Bob's rights open the entry named "Users" but not the one named "Roles".
            var body = await GetAsync($"/v1.0/users/{Bob}/navigations");
            Assert.Contains("\"Users\"", body);
            Assert.DoesNotContain("\"Roles\"", body);
        }

        [Fact]
        public async Task EntryListsTheUsersOfTheRolesThatGrantIt()
        {
            // Entry a2 is granted only by roles that hold Alice, not Bob.
            var roles = await GetAsync(Entry + "2/users");
            Assert.Contains(Alice, roles);
            Assert.DoesNotContain(Bob, roles);
            // Alice is in both roles that grant "Users", and is listed once.
            var users = await GetAsync(Entry + "1/users");
            Assert.Contains(Alice, users);
            // Equal first and last positions prove that Alice appears once, which depends on the
            // user set built in RoleService.
            Assert.Equal(users.IndexOf(Alice), users.LastIndexOf(Alice));
            Assert.Contains(Bob, users);
        }

        [Fact]
        public async Task UnknownEntryAnswers404() => Assert.StartsWith("404", await GetAsync(Entry + "9/users"));

        [Fact]
        public async Task QueryApplicationIdTakesPrecedenceOverTheHeader() => Assert.Contains("\"Users\"",
            await GetAsync($"/v1.0/users/{Bob}/navigations?applicationId={App}", "00000000-0000-0000-0000-000000000002"));
    }
}
