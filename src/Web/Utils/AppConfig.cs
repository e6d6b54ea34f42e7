/*
 * Reads per-request settings for the web layer from the current HTTP context and from
 * configuration. Company key, language, user name and user id come from the request's claims or
 * headers; with no HTTP context they fall back to null, the default language or an empty string.
 * Isolation level and the custom assembly path come from configuration, and CustomFields and
 * CustomTables are plain properties left for callers to set.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using TelnoVex.R1Engine.Common.Data;
using TelnoVex.R1Engine.Common.Repository.Configuration;
using TelnoVex.R1Engine.Common.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Claims;

namespace TelnoVex.R1Engine.Common.Api.Web
{
    public class AppConfig : IAppConfig
    {
        private IHttpContextAccessor HttpContextAccessor;
        private IConfiguration Configuration;
        public List<UserFieldSpecification> CustomFields
        {
            get;
            set;
        }
        public List<UserTableSpecification> CustomTables { get; set; }

        public AppConfig(IHttpContextAccessor httpContextAccessor, IConfiguration configuration)
        {
            HttpContextAccessor = httpContextAccessor;
            Configuration = configuration;
        }

        public string IsolationLevel()
        {
            return Configuration["IsolationLevel"];
        }

        public virtual string ReadCompanyKey()
        {
            string strCompanyKey = null;

            if (HttpContextAccessor?.HttpContext != null)
            {
                if (HttpContextAccessor.HttpContext.User != null)
                {
                    // The CompanyKey claim takes priority over the header; the cast throws if the
                    // user's identity is not a ClaimsIdentity.
                    var claim = ((ClaimsIdentity)HttpContextAccessor.HttpContext.User.Identity).Claims
                        .FirstOrDefault(e => e.Type == Security.CompanyKeyClaimName);
                    if (claim != null)
                    {
                        strCompanyKey = claim.Value;
                    }
                    else
                    {
                        // Try to get a CompanyKey from the request's headers if it's available.
                        if (HttpContextAccessor.HttpContext.Request != null)
                        {
                            HttpContextAccessor.HttpContext.Request.Headers.TryGetValue("Company-Key", out
                                                Microsoft.Extensions.Primitives.StringValues stringValues);
                            // A missing header leaves stringValues empty, so the key stays null;
                            // with several values the first one wins.
                            if (stringValues.Any())
                            {
                                strCompanyKey = stringValues.FirstOrDefault();
                            }
                        }
                    }
                }
            }
            return strCompanyKey;
        }

        public LanguagesEnum ReadLanguageCode()
        {
            LanguagesEnum linguaEnum = default;
            Microsoft.Extensions.Primitives.StringValues stringLingua = default;

            if (HttpContextAccessor?.HttpContext != null)
            {
                HttpContextAccessor.HttpContext.Request.Headers.TryGetValue("Language-Code", out stringLingua);
            }

            // Enum.TryParse matches member names case-sensitively or numbers, not the Description
            // codes: a header of Italiano or 1 gives Italiano, while IT or no header fails and
            // leaves English, the 0 value.
            Enum.TryParse(stringLingua.FirstOrDefault(), out linguaEnum);

            return linguaEnum;

        }
        public string ReadUserName()
        {
            string result = string.Empty;

            if (HttpContextAccessor?.HttpContext != null)
            {
                // Identity.Name can itself be null, so an empty string is only certain when there
                // is no HTTP context.
                result = HttpContextAccessor.HttpContext.User.Identity.Name;
            }

            return result;
        }

        public string ReadUserId()
        {
            string result = string.Empty;

            if (HttpContextAccessor?.HttpContext != null)
            {
                // Reads the standard name identifier claim type; a missing claim yields null,
                // unlike the empty string returned without a context.
                result = HttpContextAccessor.HttpContext.User.
                    FindFirst("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier")?.
                    Value;
            }

            return result;
        }

        public string GetCustomDll()
        {
            // Returns the configured CustomDll path only when that file exists on disk; a missing
            // setting or missing file gives an empty string.
            if(File.Exists(Configuration["CustomDll"])) 
                return Configuration["CustomDll"];
            else
                return "";
        }
    }
}
