// Replacement of the analysis server behind 040's OCalcLEServiceClient (the server is not here): 040's IOCalcLEService over BasicHttpBinding on 127.0.0.1, keeping in memory what it is given and answering from it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using OCalcLE_ServerControl.OCalcLEService;

namespace OCalcLEService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, UseSynchronizationContext = false)]
    public class OCalcLEServiceStub : IOCalcLEService
    {
        List<Customer> cCustomers = new List<Customer>();
        List<Collector> cCollectors = new List<Collector>();
        List<Project> cProjects = new List<Project>();
        List<Analysis> cAnalyses = new List<Analysis>();
        List<Schema> cSchemas = new List<Schema>();
        List<CollectorCustomerLink> cCustomerLinks = new List<CollectorCustomerLink>();
        List<CollectorProjectLink> cProjectLinks = new List<CollectorProjectLink>();
        List<ImageAnalysisLink> cImageLinks = new List<ImageAnalysisLink>();
        List<SchemaInternalSchemaLink> cSchemaLinks = new List<SchemaInternalSchemaLink>();
        Dictionary<string, string> cImages = new Dictionary<string, string>();

        /// <summary>
        /// Opens a new, empty service at http://127.0.0.1:pPort/OCalcLEService.svc, with the binding settings the control uses.
        /// </summary>
        public static ServiceHost Open(int pPort)
        {
            BasicHttpBinding lBinding = new BasicHttpBinding() { MaxReceivedMessageSize = 2147483647, MaxBufferSize = 2147483647 };
            ServiceHost lHost = new ServiceHost(new OCalcLEServiceStub());
            lHost.AddServiceEndpoint(typeof(IOCalcLEService), lBinding, "http://127.0.0.1:" + pPort + "/OCalcLEService.svc");
            lHost.Open();
            return lHost;
        }

        static string NewId() => Guid.NewGuid().ToString();

        // Passwords stay on the server.
        static Collector Out(Collector c) => c == null ? null : new Collector { Id = c.Id, UserName = c.UserName, Telephone = c.Telephone };

        Collector[] Linked(IEnumerable<string> pCollectorIds) => cCollectors.Where(c => pCollectorIds.Contains(c.Id)).Select(Out).ToArray();

        static void Replace<T>(List<T> pList, Func<T, string> pId, T pItem)
        {
            int lIndex = pList.FindIndex(x => pId(x) == pId(pItem));
            if (lIndex >= 0) pList[lIndex] = pItem;
        }

        public void Ping() { }
        public Task PingAsync() => Task.CompletedTask;

        public AddCustomerResponse AddCustomer(AddCustomerRequest request)
        {
            Customer c = request.Body.customer;
            c.Id = NewId();
            cCustomers.Add(c);
            return new AddCustomerResponse { Body = new AddCustomerResponseBody { AddCustomerResult = c } };
        }

        public AddCollectorResponse AddCollector(AddCollectorRequest request)
        {
            Collector c = request.Body.collector;
            c.Id = NewId();
            cCollectors.Add(c);
            return new AddCollectorResponse { Body = new AddCollectorResponseBody { AddCollectorResult = Out(c) } };
        }

        public AddAnalysisResponse AddAnalysis(AddAnalysisRequest request)
        {
            Analysis a = request.Body.analysis;
            a.Id = NewId();
            a.__CreatedAt = DateTime.Now;
            a.DownloadedDate = null;
            cAnalyses.Add(a);
            return new AddAnalysisResponse { Body = new AddAnalysisResponseBody { AddAnalysisResult = a } };
        }

        public AddSchemaResponse AddSchema(AddSchemaRequest request)
        {
            Schema s = request.Body.schema;
            s.Id = NewId();
            cSchemas.Add(s);
            return new AddSchemaResponse { Body = new AddSchemaResponseBody { AddSchemaResult = s } };
        }

        public AddProjectResponse AddProject(AddProjectRequest request)
        {
            Project p = request.Body.project;
            p.Id = NewId();
            cProjects.Add(p);
            return new AddProjectResponse { Body = new AddProjectResponseBody { AddProjectResult = p } };
        }

        public AddCollectorToCustomerResponse AddCollectorToCustomer(AddCollectorToCustomerRequest request)
        {
            CollectorCustomerLink l = new CollectorCustomerLink { Id = NewId(), CollectorId = request.Body.collector.Id, CustomerId = request.Body.customer.Id };
            cCustomerLinks.Add(l);
            return new AddCollectorToCustomerResponse { Body = new AddCollectorToCustomerResponseBody { AddCollectorToCustomerResult = l } };
        }

        public AddCollectorToProjectResponse AddCollectorToProject(AddCollectorToProjectRequest request)
        {
            CollectorProjectLink l = new CollectorProjectLink { Id = NewId(), CollectorId = request.Body.collector.Id, ProjectId = request.Body.project.Id, Role = request.Body.role };
            cProjectLinks.Add(l);
            return new AddCollectorToProjectResponse { Body = new AddCollectorToProjectResponseBody { AddCollectorToProjectResult = l } };
        }

        public AddImageBlobResponse AddImageBlob(AddImageBlobRequest request)
        {
            cImages[request.Body.imageId.ToString()] = request.Body.imageData;
            return new AddImageBlobResponse { Body = new AddImageBlobResponseBody() };
        }

        public AddImageAnaysisLinkResponse AddImageAnaysisLink(AddImageAnaysisLinkRequest request)
        {
            ImageAnalysisLink l = new ImageAnalysisLink { Id = NewId(), AnalysisId = request.Body.analysisId, ImageId = request.Body.imageId };
            cImageLinks.Add(l);
            return new AddImageAnaysisLinkResponse { Body = new AddImageAnaysisLinkResponseBody { AddImageAnaysisLinkResult = l } };
        }

        public AddInternalSchemaLinkResponse AddInternalSchemaLink(AddInternalSchemaLinkRequest request)
        {
            SchemaInternalSchemaLink l = new SchemaInternalSchemaLink { Id = NewId(), SchemaId = request.Body.schemaId, InternalSchemaId = request.Body.internalSchemaId };
            cSchemaLinks.Add(l);
            return new AddInternalSchemaLinkResponse { Body = new AddInternalSchemaLinkResponseBody { AddInternalSchemaLinkResult = l } };
        }

        public GetCustomersResponse GetCustomers(GetCustomersRequest request)
            => new GetCustomersResponse { Body = new GetCustomersResponseBody { GetCustomersResult = cCustomers.ToArray() } };

        public GetCollectorForUserNameResponse GetCollectorForUserName(GetCollectorForUserNameRequest request)
            => new GetCollectorForUserNameResponse { Body = new GetCollectorForUserNameResponseBody { GetCollectorForUserNameResult = Out(cCollectors.FirstOrDefault(c => c.UserName == request.Body.userName)) } };

        public GetCollectorsForCustomerResponse GetCollectorsForCustomer(GetCollectorsForCustomerRequest request)
            => new GetCollectorsForCustomerResponse { Body = new GetCollectorsForCustomerResponseBody { GetCollectorsForCustomerResult = Linked(cCustomerLinks.Where(l => l.CustomerId == request.Body.customer.Id).Select(l => l.CollectorId)) } };

        public GetCollectorsForProjectResponse GetCollectorsForProject(GetCollectorsForProjectRequest request)
            => new GetCollectorsForProjectResponse { Body = new GetCollectorsForProjectResponseBody { GetCollectorsForProjectResult = Linked(cProjectLinks.Where(l => l.ProjectId == request.Body.project.Id).Select(l => l.CollectorId)) } };

        public GetProjectsResponse GetProjects(GetProjectsRequest request)
            => new GetProjectsResponse { Body = new GetProjectsResponseBody { GetProjectsResult = cProjects.ToArray() } };

        /// <summary>
        /// The full record; the first fetch marks it downloaded.
        /// </summary>
        public GetAnalysisResponse GetAnalysis(GetAnalysisRequest request)
        {
            Analysis a = cAnalyses.FirstOrDefault(x => x.Id == request.Body.analysisId);
            if (a != null && a.DownloadedDate == null) a.DownloadedDate = DateTime.Now;
            return new GetAnalysisResponse { Body = new GetAnalysisResponseBody { GetAnalysisResult = a } };
        }

        public GetImageBlobResponse GetImageBlob(GetImageBlobRequest request)
        {
            string lData;
            cImages.TryGetValue(request.Body.imageId, out lData);
            return new GetImageBlobResponse { Body = new GetImageBlobResponseBody { GetImageBlobResult = lData } };
        }

        public GetImageIdsForAnalysisResponse GetImageIdsForAnalysis(GetImageIdsForAnalysisRequest request)
        {
            ArrayOfString lIds = new ArrayOfString();
            lIds.AddRange(cImageLinks.Where(l => l.AnalysisId == request.Body.analysisId).Select(l => l.ImageId));
            return new GetImageIdsForAnalysisResponse { Body = new GetImageIdsForAnalysisResponseBody { GetImageIdsForAnalysisResult = lIds } };
        }

        /// <summary>
        /// The project's analyses without their XML: only those never downloaded if asked, and only those collected on the
        /// days from start to end (each given as a date; either may be left out).
        /// </summary>
        public GetAnalysisInfoForProjectResponse GetAnalysisInfoForProject(GetAnalysisInfoForProjectRequest request)
        {
            GetAnalysisInfoForProjectRequestBody b = request.Body;
            Analysis[] lResult = cAnalyses.Where(a => a.ProjectId == b.project.Id
                    && (!b.onlyUndownloaded || a.DownloadedDate == null)
                    && (b.startDateTime == null || a.__CreatedAt >= b.startDateTime.Value.Date)
                    && (b.endDateTime == null || a.__CreatedAt < b.endDateTime.Value.Date.AddDays(1)))
                .Select(a => new Analysis { Id = a.Id, CustomerId = a.CustomerId, ProjectId = a.ProjectId, CollectorId = a.CollectorId, StructureId = a.StructureId,
                    Latitude = a.Latitude, Longitude = a.Longitude, __CreatedAt = a.__CreatedAt, DownloadedDate = a.DownloadedDate }).ToArray();
            return new GetAnalysisInfoForProjectResponse { Body = new GetAnalysisInfoForProjectResponseBody { GetAnalysisInfoForProjectResult = lResult } };
        }

        public GetSchemaResponse GetSchema(GetSchemaRequest request)
            => new GetSchemaResponse { Body = new GetSchemaResponseBody { GetSchemaResult = cSchemas.FirstOrDefault(s => s.Id == request.Body.schemaId) } };

        public GetSchemaInfoForProjectResponse GetSchemaInfoForProject(GetSchemaInfoForProjectRequest request)
            => new GetSchemaInfoForProjectResponse { Body = new GetSchemaInfoForProjectResponseBody { GetSchemaInfoForProjectResult = cSchemas.Where(s => s.ProjectId == request.Body.project.Id)
                .Select(s => new Schema { Id = s.Id, ProjectId = s.ProjectId, Name = s.Name, Date = s.Date, Note = s.Note, Status = s.Status }).ToArray() } };

        /// <summary>
        /// The server's Id of the schema last uploaded with this internal SchemaID, or null.
        /// </summary>
        public GetSchemaIdforInternalIdResponse GetSchemaIdforInternalId(GetSchemaIdforInternalIdRequest request)
            => new GetSchemaIdforInternalIdResponse { Body = new GetSchemaIdforInternalIdResponseBody { GetSchemaIdforInternalIdResult = cSchemaLinks.LastOrDefault(l => l.InternalSchemaId == request.Body.internalSchemaId)?.SchemaId } };

        public UpdateCustomerResponse UpdateCustomer(UpdateCustomerRequest request)
        {
            Replace(cCustomers, c => c.Id, request.Body.customer);
            return new UpdateCustomerResponse { Body = new UpdateCustomerResponseBody() };
        }

        public UpdateProjectResponse UpdateProject(UpdateProjectRequest request)
        {
            Replace(cProjects, p => p.Id, request.Body.project);
            return new UpdateProjectResponse { Body = new UpdateProjectResponseBody() };
        }

        /// <summary>
        /// A schema sent without its XML keeps the stored XML.
        /// </summary>
        public UpdateSchemaResponse UpdateSchema(UpdateSchemaRequest request)
        {
            Schema s = request.Body.schema;
            s.SchemaXml = s.SchemaXml ?? cSchemas.FirstOrDefault(x => x.Id == s.Id)?.SchemaXml;
            Replace(cSchemas, x => x.Id, s);
            return new UpdateSchemaResponse { Body = new UpdateSchemaResponseBody() };
        }

        /// <summary>
        /// A collector sent without a password keeps the stored one.
        /// </summary>
        public UpdateCollectorResponse UpdateCollector(UpdateCollectorRequest request)
        {
            Collector c = request.Body.collector;
            c.Password = c.Password ?? cCollectors.FirstOrDefault(x => x.Id == c.Id)?.Password;
            Replace(cCollectors, x => x.Id, c);
            return new UpdateCollectorResponse { Body = new UpdateCollectorResponseBody() };
        }

        public RemoveCollectorFromProjectResponse RemoveCollectorFromProject(RemoveCollectorFromProjectRequest request)
        {
            cProjectLinks.RemoveAll(l => l.ProjectId == request.Body.project.Id && l.CollectorId == request.Body.collector.Id);
            return new RemoveCollectorFromProjectResponse { Body = new RemoveCollectorFromProjectResponseBody() };
        }

        // The Task forms hand on to the operations above; those the control does not call are not served.
        public Task<AddAnalysisResponse> AddAnalysisAsync(AddAnalysisRequest request) => Task.FromResult(AddAnalysis(request));
        public Task<AddCustomerResponse> AddCustomerAsync(AddCustomerRequest request) => Task.FromResult(AddCustomer(request));
        public Task<AddCollectorResponse> AddCollectorAsync(AddCollectorRequest request) => Task.FromResult(AddCollector(request));
        public Task<AddSchemaResponse> AddSchemaAsync(AddSchemaRequest request) => Task.FromResult(AddSchema(request));
        public Task<AddProjectResponse> AddProjectAsync(AddProjectRequest request) => Task.FromResult(AddProject(request));
        public Task<AddCollectorToCustomerResponse> AddCollectorToCustomerAsync(AddCollectorToCustomerRequest request) => Task.FromResult(AddCollectorToCustomer(request));
        public Task<AddCollectorToProjectResponse> AddCollectorToProjectAsync(AddCollectorToProjectRequest request) => Task.FromResult(AddCollectorToProject(request));
        public Task<AddImageBlobResponse> AddImageBlobAsync(AddImageBlobRequest request) => Task.FromResult(AddImageBlob(request));
        public Task<AddImageAnaysisLinkResponse> AddImageAnaysisLinkAsync(AddImageAnaysisLinkRequest request) => Task.FromResult(AddImageAnaysisLink(request));
        public Task<AddInternalSchemaLinkResponse> AddInternalSchemaLinkAsync(AddInternalSchemaLinkRequest request) => Task.FromResult(AddInternalSchemaLink(request));
        public Task<GetCustomersResponse> GetCustomersAsync(GetCustomersRequest request) => Task.FromResult(GetCustomers(request));
        public Task<GetCustomerResponse> GetCustomerAsync(GetCustomerRequest request) => Task.FromResult(GetCustomer(request));
        public GetCustomerResponse GetCustomer(GetCustomerRequest request) => throw new NotSupportedException();
        public Task<GetCustomersForCollectorResponse> GetCustomersForCollectorAsync(GetCustomersForCollectorRequest request) => Task.FromResult(GetCustomersForCollector(request));
        public GetCustomersForCollectorResponse GetCustomersForCollector(GetCustomersForCollectorRequest request) => throw new NotSupportedException();
        public Task<GetCollectorProjectLinkResponse> GetCollectorProjectLinkAsync(GetCollectorProjectLinkRequest request) => Task.FromResult(GetCollectorProjectLink(request));
        public GetCollectorProjectLinkResponse GetCollectorProjectLink(GetCollectorProjectLinkRequest request) => throw new NotSupportedException();
        public Task<GetCollectorForUserNameResponse> GetCollectorForUserNameAsync(GetCollectorForUserNameRequest request) => Task.FromResult(GetCollectorForUserName(request));
        public Task<GetCollectorsForCustomerResponse> GetCollectorsForCustomerAsync(GetCollectorsForCustomerRequest request) => Task.FromResult(GetCollectorsForCustomer(request));
        public Task<GetCollectorsForProjectResponse> GetCollectorsForProjectAsync(GetCollectorsForProjectRequest request) => Task.FromResult(GetCollectorsForProject(request));
        public Task<GetProjectsResponse> GetProjectsAsync(GetProjectsRequest request) => Task.FromResult(GetProjects(request));
        public Task<GetProjectsForCollectorResponse> GetProjectsForCollectorAsync(GetProjectsForCollectorRequest request) => Task.FromResult(GetProjectsForCollector(request));
        public GetProjectsForCollectorResponse GetProjectsForCollector(GetProjectsForCollectorRequest request) => throw new NotSupportedException();
        public Task<GetAnalysisResponse> GetAnalysisAsync(GetAnalysisRequest request) => Task.FromResult(GetAnalysis(request));
        public Task<GetAnalysesForProjectCollectorResponse> GetAnalysesForProjectCollectorAsync(GetAnalysesForProjectCollectorRequest request) => Task.FromResult(GetAnalysesForProjectCollector(request));
        public GetAnalysesForProjectCollectorResponse GetAnalysesForProjectCollector(GetAnalysesForProjectCollectorRequest request) => throw new NotSupportedException();
        public Task<GetAnalysisIdsForProjectCollectorResponse> GetAnalysisIdsForProjectCollectorAsync(GetAnalysisIdsForProjectCollectorRequest request) => Task.FromResult(GetAnalysisIdsForProjectCollector(request));
        public GetAnalysisIdsForProjectCollectorResponse GetAnalysisIdsForProjectCollector(GetAnalysisIdsForProjectCollectorRequest request) => throw new NotSupportedException();
        public Task<GetImageBlobResponse> GetImageBlobAsync(GetImageBlobRequest request) => Task.FromResult(GetImageBlob(request));
        public Task<GetImageIdsForAnalysisResponse> GetImageIdsForAnalysisAsync(GetImageIdsForAnalysisRequest request) => Task.FromResult(GetImageIdsForAnalysis(request));
        public Task<GetProjectResponse> GetProjectAsync(GetProjectRequest request) => Task.FromResult(GetProject(request));
        public GetProjectResponse GetProject(GetProjectRequest request) => throw new NotSupportedException();
        public Task<GetAnalysisInfoForProjectResponse> GetAnalysisInfoForProjectAsync(GetAnalysisInfoForProjectRequest request) => Task.FromResult(GetAnalysisInfoForProject(request));
        public Task<GetSchemaResponse> GetSchemaAsync(GetSchemaRequest request) => Task.FromResult(GetSchema(request));
        public Task<GetSchemasForProjectResponse> GetSchemasForProjectAsync(GetSchemasForProjectRequest request) => Task.FromResult(GetSchemasForProject(request));
        public GetSchemasForProjectResponse GetSchemasForProject(GetSchemasForProjectRequest request) => throw new NotSupportedException();
        public Task<GetActiveSchemaForProjectResponse> GetActiveSchemaForProjectAsync(GetActiveSchemaForProjectRequest request) => Task.FromResult(GetActiveSchemaForProject(request));
        public GetActiveSchemaForProjectResponse GetActiveSchemaForProject(GetActiveSchemaForProjectRequest request) => throw new NotSupportedException();
        public Task<GetSchemaInfoForProjectResponse> GetSchemaInfoForProjectAsync(GetSchemaInfoForProjectRequest request) => Task.FromResult(GetSchemaInfoForProject(request));
        public Task<GetSchemaIdforInternalIdResponse> GetSchemaIdforInternalIdAsync(GetSchemaIdforInternalIdRequest request) => Task.FromResult(GetSchemaIdforInternalId(request));
        public Task<UpdateCustomerResponse> UpdateCustomerAsync(UpdateCustomerRequest request) => Task.FromResult(UpdateCustomer(request));
        public Task<UpdateProjectResponse> UpdateProjectAsync(UpdateProjectRequest request) => Task.FromResult(UpdateProject(request));
        public Task<UpdateSchemaResponse> UpdateSchemaAsync(UpdateSchemaRequest request) => Task.FromResult(UpdateSchema(request));
        public Task<UpdateCollectorResponse> UpdateCollectorAsync(UpdateCollectorRequest request) => Task.FromResult(UpdateCollector(request));
        public Task<UpdateAnalysisResponse> UpdateAnalysisAsync(UpdateAnalysisRequest request) => Task.FromResult(UpdateAnalysis(request));
        public UpdateAnalysisResponse UpdateAnalysis(UpdateAnalysisRequest request) => throw new NotSupportedException();
        public Task<UpdateCollectorProjectLinkResponse> UpdateCollectorProjectLinkAsync(UpdateCollectorProjectLinkRequest request) => Task.FromResult(UpdateCollectorProjectLink(request));
        public UpdateCollectorProjectLinkResponse UpdateCollectorProjectLink(UpdateCollectorProjectLinkRequest request) => throw new NotSupportedException();
        public Task<RemoveCollectorFromProjectResponse> RemoveCollectorFromProjectAsync(RemoveCollectorFromProjectRequest request) => Task.FromResult(RemoveCollectorFromProject(request));
    }
}
