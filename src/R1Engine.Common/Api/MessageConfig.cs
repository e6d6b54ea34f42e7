/*
 * Caches the messages of the configured microservice and answers lookups by message id and
 * language. The cache loads lazily on the first GetMessage call: the MicroserviceKey setting is
 * parsed into a MicroserviceEnum and the service fetch is waited on synchronously. Later calls
 * reuse the same list, and nothing here reloads it.
 */
using Microsoft.Extensions.Configuration;
using TelnoVex.R1Engine.Common.Repository;
using TelnoVex.R1Engine.Common.Repository.Configuration;
using TelnoVex.R1Engine.Common.Service;
using TelnoVex.R1Engine.Common.Enums;
using TelnoVex.R1Engine.Enums;
using System.Collections.Generic;
using System.Linq;

namespace TelnoVex.R1Engine.Common.Api
{
    public class MessageConfig : IMessageConfig
    {

        public List<LinkedMessage> Messages { get; set; }
        private ILinkedMessageService linkedService;
        private IConfiguration configuration;
        public MessageConfig(ILinkedMessageService linkedService, IConfiguration configuration)
        {
            this.linkedService = linkedService;
            this.configuration = configuration;
        }

        #region Private Methods
        private void InitMessages()
        {
            List<LinkedMessage> linkedMessages = this.linkedService.FetchMicroserviceMessagesAsync(
                (MicroserviceEnum)System.Enum.Parse(typeof(MicroserviceEnum), this.configuration["MicroserviceKey"].ToString()))
                .Result;
            Messages = new List<LinkedMessage>();
            Messages.AddRange(linkedMessages);
        }

        #endregion

        #region Public Methods
        public string GetMessage(int IdMessaggio, LanguagesEnum lingua)
        {
            if (Messages == null)
            {
                this.InitMessages();
            }

            // Returns the first message matching both id and language, or null when none matches,
            // e.g. an id stored only in English but asked for in Italiano.
            return Messages
                 .Where(p => p.IdMessaggio == IdMessaggio && p.Lingua == lingua)
                 ?.FirstOrDefault()?.Messaggio;

        }
        #endregion



    }
}
