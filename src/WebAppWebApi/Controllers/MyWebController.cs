/*
 * Exposes Credit records as a JSON REST API under api/v1/my, open to calls from any origin. Each
 * action forwards to the injected IDaoCredit and returns what it produces, and POST and PUT first
 * fill in dates the client left at their default.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Cors;
using System.Collections.Generic;
using System.Threading.Tasks;

using WebAppWebApi.Models;

namespace WebAppWebApi.Controllers
{
    [EnableCors("*", "*", "*")]
    [RoutePrefix("api/v1")]
    public class MyWebController : ApiController
    {
        public IDaoCredit DaoCredit;

        public MyWebController(IDaoCredit daoCredit)
        {
            this.DaoCredit = daoCredit;
        }

        // GET api/v1/my
        [HttpGet]
        [Route("my")]
        public async Task<IEnumerable<Credit>> Get()
        {
            return await DaoCredit.AllAsync();
        }

        // GET api/v1/my/{id}
        [HttpGet]
        [Route("my/{id}")]
        public async Task<Credit> Get(int id)
        {
            return await DaoCredit.FindAsync(id);
        }

        // POST api/v1/my
        [HttpPost]
        [Route("my")]
        public async Task<HttpResponseMessage> Post([FromBody]Credit value)
        {
            // An omitted dateCreated deserializes to DateTime.MinValue, so a body like
            // {"description":"a"} gets now for DateCreated and the same value for DateUpdated.
            if (value.DateCreated == default(DateTime))
            {
                value.DateCreated = DateTime.Now;
            }
            if (value.DateUpdated == default(DateTime))
            {
                value.DateUpdated = value.DateCreated;
            }
            // CreateAsync writes the generated key into this same object, so the response echoes
            // the new Id.
            await DaoCredit.CreateAsync(value);
            return Request.CreateResponse(HttpStatusCode.OK, value);
        }

        // PUT api/v1/my/{id}/edit
        [HttpPut]
        [Route("my/{id}/edit")]
        public async Task<HttpResponseMessage> Put(int id, [FromBody]Credit value)
        {
            // The route id wins over any Id in the body.
            value.Id = id;
            if (value.DateUpdated == default(DateTime))
            {
                value.DateUpdated = DateTime.Now;
            }
            await DaoCredit.UpdateAsync(value);
            return Request.CreateResponse(HttpStatusCode.OK, value);
        }

        // DELETE api/v1/my/{id}/delete
        [HttpDelete]
        [Route("my/{id}/delete")]
        public async Task<HttpResponseMessage> Delete(int id)
        {
            bool deleted = await DaoCredit.DeleteAsync(id);
            // deleted is false when no row had the id; the status is 200 either way.
            return Request.CreateResponse(HttpStatusCode.OK, new { delete = deleted });
        }
    }
}
