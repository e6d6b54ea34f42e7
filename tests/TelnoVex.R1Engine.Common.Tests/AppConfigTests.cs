/*
 * Checks that AppConfig reads the company key, language and user from the current HTTP request,
 * and the isolation level and custom DLL path from configuration. It also checks the fallbacks
 * when request data is missing or unusable. Each test fills a DefaultHttpContext with claims and
 * headers, then passes it through the Config helper with in-memory settings.
 */
using Microsoft.AspNetCore.Http;
using System.Security.Claims;
using TelnoVex.R1Engine.Common.Api.Web;
using TelnoVex.R1Engine.Common.Enums;
using Xunit;

namespace TelnoVex.R1Engine.Common.Tests
{
    public class AppConfigTests
    {
        /// <summary>
        /// Config wraps the context in an HttpContextAccessor and always sets IsolationLevel to
        /// ReadCommitted, so only CustomDll differs between the tests.
        /// </summary>
        private static AppConfig Config(DefaultHttpContext context, string customDll) =>
            new AppConfig(new HttpContextAccessor { HttpContext = context },
                TestData.Settings(("IsolationLevel", "ReadCommitted"), ("CustomDll", customDll)));

        [Fact]
        public void AppConfig_ReadsTheRequestAndTheSettings()
        {
            var context = new DefaultHttpContext();
            context.User = new ClaimsPrincipal(new ClaimsIdentity(new[]
            {
                new Claim("CompanyKey", "ACME"), new Claim(ClaimTypes.Name, "mario"), new Claim(ClaimTypes.NameIdentifier, "42")
            }, "Bearer"));
            // The header names a different company than the claim; the expected ACME shows that
            // the claim wins when both are present.
            context.Request.Headers["Company-Key"] = "BETA";
            context.Request.Headers["Language-Code"] = "Italiano";
            // The test assembly's own file is used as an existing path, so GetCustomDll is
            // expected to return it unchanged.
            string dll = typeof(AppConfig).Assembly.Location;
            var config = Config(context, dll);

            Assert.Equal("ACME", config.ReadCompanyKey());
            Assert.Equal(LanguagesEnum.Italiano, config.ReadLanguageCode());
            Assert.Equal("mario", config.ReadUserName());
            Assert.Equal("42", config.ReadUserId());
            Assert.Equal("ReadCommitted", config.IsolationLevel());
            Assert.Equal(dll, config.GetCustomDll());
        }

        [Fact]
        public void AppConfig_Fallbacks()
        {
            var context = new DefaultHttpContext();
            // With no claims on the user, the company key is expected to come from this header and
            // the user id to be null.
            context.Request.Headers["Company-Key"] = "BETA";
            // An unknown language name is expected to fall back to English.
            context.Request.Headers["Language-Code"] = "Klingon";
            // For this path the test expects GetCustomDll to return an empty string rather than
            // the configured value.
            var config = Config(context, "missing.dll");

            Assert.Equal("BETA", config.ReadCompanyKey());
            Assert.Null(config.ReadUserId());
            Assert.Equal(LanguagesEnum.English, config.ReadLanguageCode());
            Assert.Equal("", config.GetCustomDll());
        }
    }
}
