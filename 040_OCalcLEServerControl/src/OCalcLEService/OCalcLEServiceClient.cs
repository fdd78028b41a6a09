namespace OCalcLE_ServerControl.OCalcLEService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class OCalcLEServiceClient : System.ServiceModel.ClientBase<OCalcLE_ServerControl.OCalcLEService.IOCalcLEService>, OCalcLE_ServerControl.OCalcLEService.IOCalcLEService {
        public OCalcLEServiceClient() {
        }
        
        public OCalcLEServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public OCalcLEServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OCalcLEServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OCalcLEServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public void Ping() {
            base.Channel.Ping();
        }
        
        public System.Threading.Tasks.Task PingAsync() {
            return base.Channel.PingAsync();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.AddAnalysisResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddAnalysis(OCalcLE_ServerControl.OCalcLEService.AddAnalysisRequest request) {
            return base.Channel.AddAnalysis(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Analysis AddAnalysis(OCalcLE_ServerControl.OCalcLEService.Analysis analysis) {
            OCalcLE_ServerControl.OCalcLEService.AddAnalysisRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddAnalysisRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddAnalysisRequestBody();
            inValue.Body.analysis = analysis;
            OCalcLE_ServerControl.OCalcLEService.AddAnalysisResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddAnalysis(inValue);
            return retVal.Body.AddAnalysisResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddAnalysisResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddAnalysisAsync(OCalcLE_ServerControl.OCalcLEService.AddAnalysisRequest request) {
            return base.Channel.AddAnalysisAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddAnalysisResponse> AddAnalysisAsync(OCalcLE_ServerControl.OCalcLEService.Analysis analysis) {
            OCalcLE_ServerControl.OCalcLEService.AddAnalysisRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddAnalysisRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddAnalysisRequestBody();
            inValue.Body.analysis = analysis;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddAnalysisAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.AddCustomerResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddCustomer(OCalcLE_ServerControl.OCalcLEService.AddCustomerRequest request) {
            return base.Channel.AddCustomer(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Customer AddCustomer(OCalcLE_ServerControl.OCalcLEService.Customer customer) {
            OCalcLE_ServerControl.OCalcLEService.AddCustomerRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddCustomerRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddCustomerRequestBody();
            inValue.Body.customer = customer;
            OCalcLE_ServerControl.OCalcLEService.AddCustomerResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddCustomer(inValue);
            return retVal.Body.AddCustomerResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddCustomerResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddCustomerAsync(OCalcLE_ServerControl.OCalcLEService.AddCustomerRequest request) {
            return base.Channel.AddCustomerAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddCustomerResponse> AddCustomerAsync(OCalcLE_ServerControl.OCalcLEService.Customer customer) {
            OCalcLE_ServerControl.OCalcLEService.AddCustomerRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddCustomerRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddCustomerRequestBody();
            inValue.Body.customer = customer;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddCustomerAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.AddCollectorResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddCollector(OCalcLE_ServerControl.OCalcLEService.AddCollectorRequest request) {
            return base.Channel.AddCollector(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Collector AddCollector(OCalcLE_ServerControl.OCalcLEService.Collector collector) {
            OCalcLE_ServerControl.OCalcLEService.AddCollectorRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddCollectorRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddCollectorRequestBody();
            inValue.Body.collector = collector;
            OCalcLE_ServerControl.OCalcLEService.AddCollectorResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddCollector(inValue);
            return retVal.Body.AddCollectorResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddCollectorResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddCollectorAsync(OCalcLE_ServerControl.OCalcLEService.AddCollectorRequest request) {
            return base.Channel.AddCollectorAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddCollectorResponse> AddCollectorAsync(OCalcLE_ServerControl.OCalcLEService.Collector collector) {
            OCalcLE_ServerControl.OCalcLEService.AddCollectorRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddCollectorRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddCollectorRequestBody();
            inValue.Body.collector = collector;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddCollectorAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.AddSchemaResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddSchema(OCalcLE_ServerControl.OCalcLEService.AddSchemaRequest request) {
            return base.Channel.AddSchema(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Schema AddSchema(OCalcLE_ServerControl.OCalcLEService.Schema schema) {
            OCalcLE_ServerControl.OCalcLEService.AddSchemaRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddSchemaRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddSchemaRequestBody();
            inValue.Body.schema = schema;
            OCalcLE_ServerControl.OCalcLEService.AddSchemaResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddSchema(inValue);
            return retVal.Body.AddSchemaResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddSchemaResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddSchemaAsync(OCalcLE_ServerControl.OCalcLEService.AddSchemaRequest request) {
            return base.Channel.AddSchemaAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddSchemaResponse> AddSchemaAsync(OCalcLE_ServerControl.OCalcLEService.Schema schema) {
            OCalcLE_ServerControl.OCalcLEService.AddSchemaRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddSchemaRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddSchemaRequestBody();
            inValue.Body.schema = schema;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddSchemaAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.AddProjectResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddProject(OCalcLE_ServerControl.OCalcLEService.AddProjectRequest request) {
            return base.Channel.AddProject(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Project AddProject(OCalcLE_ServerControl.OCalcLEService.Project project) {
            OCalcLE_ServerControl.OCalcLEService.AddProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddProjectRequestBody();
            inValue.Body.project = project;
            OCalcLE_ServerControl.OCalcLEService.AddProjectResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddProject(inValue);
            return retVal.Body.AddProjectResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddProjectResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddProjectAsync(OCalcLE_ServerControl.OCalcLEService.AddProjectRequest request) {
            return base.Channel.AddProjectAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddProjectResponse> AddProjectAsync(OCalcLE_ServerControl.OCalcLEService.Project project) {
            OCalcLE_ServerControl.OCalcLEService.AddProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddProjectRequestBody();
            inValue.Body.project = project;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddProjectAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.AddCollectorToCustomerResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddCollectorToCustomer(OCalcLE_ServerControl.OCalcLEService.AddCollectorToCustomerRequest request) {
            return base.Channel.AddCollectorToCustomer(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.CollectorCustomerLink AddCollectorToCustomer(OCalcLE_ServerControl.OCalcLEService.Customer customer, OCalcLE_ServerControl.OCalcLEService.Collector collector) {
            OCalcLE_ServerControl.OCalcLEService.AddCollectorToCustomerRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddCollectorToCustomerRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddCollectorToCustomerRequestBody();
            inValue.Body.customer = customer;
            inValue.Body.collector = collector;
            OCalcLE_ServerControl.OCalcLEService.AddCollectorToCustomerResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddCollectorToCustomer(inValue);
            return retVal.Body.AddCollectorToCustomerResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddCollectorToCustomerResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddCollectorToCustomerAsync(OCalcLE_ServerControl.OCalcLEService.AddCollectorToCustomerRequest request) {
            return base.Channel.AddCollectorToCustomerAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddCollectorToCustomerResponse> AddCollectorToCustomerAsync(OCalcLE_ServerControl.OCalcLEService.Customer customer, OCalcLE_ServerControl.OCalcLEService.Collector collector) {
            OCalcLE_ServerControl.OCalcLEService.AddCollectorToCustomerRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddCollectorToCustomerRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddCollectorToCustomerRequestBody();
            inValue.Body.customer = customer;
            inValue.Body.collector = collector;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddCollectorToCustomerAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.AddCollectorToProjectResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddCollectorToProject(OCalcLE_ServerControl.OCalcLEService.AddCollectorToProjectRequest request) {
            return base.Channel.AddCollectorToProject(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.CollectorProjectLink AddCollectorToProject(OCalcLE_ServerControl.OCalcLEService.Project project, OCalcLE_ServerControl.OCalcLEService.Collector collector, string role) {
            OCalcLE_ServerControl.OCalcLEService.AddCollectorToProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddCollectorToProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddCollectorToProjectRequestBody();
            inValue.Body.project = project;
            inValue.Body.collector = collector;
            inValue.Body.role = role;
            OCalcLE_ServerControl.OCalcLEService.AddCollectorToProjectResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddCollectorToProject(inValue);
            return retVal.Body.AddCollectorToProjectResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddCollectorToProjectResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddCollectorToProjectAsync(OCalcLE_ServerControl.OCalcLEService.AddCollectorToProjectRequest request) {
            return base.Channel.AddCollectorToProjectAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddCollectorToProjectResponse> AddCollectorToProjectAsync(OCalcLE_ServerControl.OCalcLEService.Project project, OCalcLE_ServerControl.OCalcLEService.Collector collector, string role) {
            OCalcLE_ServerControl.OCalcLEService.AddCollectorToProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddCollectorToProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddCollectorToProjectRequestBody();
            inValue.Body.project = project;
            inValue.Body.collector = collector;
            inValue.Body.role = role;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddCollectorToProjectAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.AddImageBlobResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddImageBlob(OCalcLE_ServerControl.OCalcLEService.AddImageBlobRequest request) {
            return base.Channel.AddImageBlob(request);
        }
        
        public void AddImageBlob(System.Guid imageId, string imageData) {
            OCalcLE_ServerControl.OCalcLEService.AddImageBlobRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddImageBlobRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddImageBlobRequestBody();
            inValue.Body.imageId = imageId;
            inValue.Body.imageData = imageData;
            ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddImageBlob(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddImageBlobResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddImageBlobAsync(OCalcLE_ServerControl.OCalcLEService.AddImageBlobRequest request) {
            return base.Channel.AddImageBlobAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddImageBlobResponse> AddImageBlobAsync(System.Guid imageId, string imageData) {
            OCalcLE_ServerControl.OCalcLEService.AddImageBlobRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddImageBlobRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddImageBlobRequestBody();
            inValue.Body.imageId = imageId;
            inValue.Body.imageData = imageData;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddImageBlobAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.AddImageAnaysisLinkResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddImageAnaysisLink(OCalcLE_ServerControl.OCalcLEService.AddImageAnaysisLinkRequest request) {
            return base.Channel.AddImageAnaysisLink(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.ImageAnalysisLink AddImageAnaysisLink(string analysisId, string imageId) {
            OCalcLE_ServerControl.OCalcLEService.AddImageAnaysisLinkRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddImageAnaysisLinkRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddImageAnaysisLinkRequestBody();
            inValue.Body.analysisId = analysisId;
            inValue.Body.imageId = imageId;
            OCalcLE_ServerControl.OCalcLEService.AddImageAnaysisLinkResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddImageAnaysisLink(inValue);
            return retVal.Body.AddImageAnaysisLinkResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddImageAnaysisLinkResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddImageAnaysisLinkAsync(OCalcLE_ServerControl.OCalcLEService.AddImageAnaysisLinkRequest request) {
            return base.Channel.AddImageAnaysisLinkAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddImageAnaysisLinkResponse> AddImageAnaysisLinkAsync(string analysisId, string imageId) {
            OCalcLE_ServerControl.OCalcLEService.AddImageAnaysisLinkRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddImageAnaysisLinkRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddImageAnaysisLinkRequestBody();
            inValue.Body.analysisId = analysisId;
            inValue.Body.imageId = imageId;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddImageAnaysisLinkAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.AddInternalSchemaLinkResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddInternalSchemaLink(OCalcLE_ServerControl.OCalcLEService.AddInternalSchemaLinkRequest request) {
            return base.Channel.AddInternalSchemaLink(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.SchemaInternalSchemaLink AddInternalSchemaLink(string schemaId, string internalSchemaId) {
            OCalcLE_ServerControl.OCalcLEService.AddInternalSchemaLinkRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddInternalSchemaLinkRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddInternalSchemaLinkRequestBody();
            inValue.Body.schemaId = schemaId;
            inValue.Body.internalSchemaId = internalSchemaId;
            OCalcLE_ServerControl.OCalcLEService.AddInternalSchemaLinkResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddInternalSchemaLink(inValue);
            return retVal.Body.AddInternalSchemaLinkResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddInternalSchemaLinkResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.AddInternalSchemaLinkAsync(OCalcLE_ServerControl.OCalcLEService.AddInternalSchemaLinkRequest request) {
            return base.Channel.AddInternalSchemaLinkAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddInternalSchemaLinkResponse> AddInternalSchemaLinkAsync(string schemaId, string internalSchemaId) {
            OCalcLE_ServerControl.OCalcLEService.AddInternalSchemaLinkRequest inValue = new OCalcLE_ServerControl.OCalcLEService.AddInternalSchemaLinkRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.AddInternalSchemaLinkRequestBody();
            inValue.Body.schemaId = schemaId;
            inValue.Body.internalSchemaId = internalSchemaId;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).AddInternalSchemaLinkAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetCustomersResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetCustomers(OCalcLE_ServerControl.OCalcLEService.GetCustomersRequest request) {
            return base.Channel.GetCustomers(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Customer[] GetCustomers() {
            OCalcLE_ServerControl.OCalcLEService.GetCustomersRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetCustomersRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetCustomersRequestBody();
            OCalcLE_ServerControl.OCalcLEService.GetCustomersResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetCustomers(inValue);
            return retVal.Body.GetCustomersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCustomersResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetCustomersAsync(OCalcLE_ServerControl.OCalcLEService.GetCustomersRequest request) {
            return base.Channel.GetCustomersAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCustomersResponse> GetCustomersAsync() {
            OCalcLE_ServerControl.OCalcLEService.GetCustomersRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetCustomersRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetCustomersRequestBody();
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetCustomersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetCustomerResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetCustomer(OCalcLE_ServerControl.OCalcLEService.GetCustomerRequest request) {
            return base.Channel.GetCustomer(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Customer GetCustomer(string customerId) {
            OCalcLE_ServerControl.OCalcLEService.GetCustomerRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetCustomerRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetCustomerRequestBody();
            inValue.Body.customerId = customerId;
            OCalcLE_ServerControl.OCalcLEService.GetCustomerResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetCustomer(inValue);
            return retVal.Body.GetCustomerResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCustomerResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetCustomerAsync(OCalcLE_ServerControl.OCalcLEService.GetCustomerRequest request) {
            return base.Channel.GetCustomerAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCustomerResponse> GetCustomerAsync(string customerId) {
            OCalcLE_ServerControl.OCalcLEService.GetCustomerRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetCustomerRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetCustomerRequestBody();
            inValue.Body.customerId = customerId;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetCustomerAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetCustomersForCollectorResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetCustomersForCollector(OCalcLE_ServerControl.OCalcLEService.GetCustomersForCollectorRequest request) {
            return base.Channel.GetCustomersForCollector(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Customer[] GetCustomersForCollector(OCalcLE_ServerControl.OCalcLEService.Collector collector) {
            OCalcLE_ServerControl.OCalcLEService.GetCustomersForCollectorRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetCustomersForCollectorRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetCustomersForCollectorRequestBody();
            inValue.Body.collector = collector;
            OCalcLE_ServerControl.OCalcLEService.GetCustomersForCollectorResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetCustomersForCollector(inValue);
            return retVal.Body.GetCustomersForCollectorResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCustomersForCollectorResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetCustomersForCollectorAsync(OCalcLE_ServerControl.OCalcLEService.GetCustomersForCollectorRequest request) {
            return base.Channel.GetCustomersForCollectorAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCustomersForCollectorResponse> GetCustomersForCollectorAsync(OCalcLE_ServerControl.OCalcLEService.Collector collector) {
            OCalcLE_ServerControl.OCalcLEService.GetCustomersForCollectorRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetCustomersForCollectorRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetCustomersForCollectorRequestBody();
            inValue.Body.collector = collector;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetCustomersForCollectorAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetCollectorProjectLinkResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetCollectorProjectLink(OCalcLE_ServerControl.OCalcLEService.GetCollectorProjectLinkRequest request) {
            return base.Channel.GetCollectorProjectLink(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.CollectorProjectLink GetCollectorProjectLink(string collectorProjectLinkId) {
            OCalcLE_ServerControl.OCalcLEService.GetCollectorProjectLinkRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetCollectorProjectLinkRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetCollectorProjectLinkRequestBody();
            inValue.Body.collectorProjectLinkId = collectorProjectLinkId;
            OCalcLE_ServerControl.OCalcLEService.GetCollectorProjectLinkResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetCollectorProjectLink(inValue);
            return retVal.Body.GetCollectorProjectLinkResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCollectorProjectLinkResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetCollectorProjectLinkAsync(OCalcLE_ServerControl.OCalcLEService.GetCollectorProjectLinkRequest request) {
            return base.Channel.GetCollectorProjectLinkAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCollectorProjectLinkResponse> GetCollectorProjectLinkAsync(string collectorProjectLinkId) {
            OCalcLE_ServerControl.OCalcLEService.GetCollectorProjectLinkRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetCollectorProjectLinkRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetCollectorProjectLinkRequestBody();
            inValue.Body.collectorProjectLinkId = collectorProjectLinkId;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetCollectorProjectLinkAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetCollectorForUserNameResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetCollectorForUserName(OCalcLE_ServerControl.OCalcLEService.GetCollectorForUserNameRequest request) {
            return base.Channel.GetCollectorForUserName(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Collector GetCollectorForUserName(string userName) {
            OCalcLE_ServerControl.OCalcLEService.GetCollectorForUserNameRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetCollectorForUserNameRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetCollectorForUserNameRequestBody();
            inValue.Body.userName = userName;
            OCalcLE_ServerControl.OCalcLEService.GetCollectorForUserNameResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetCollectorForUserName(inValue);
            return retVal.Body.GetCollectorForUserNameResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCollectorForUserNameResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetCollectorForUserNameAsync(OCalcLE_ServerControl.OCalcLEService.GetCollectorForUserNameRequest request) {
            return base.Channel.GetCollectorForUserNameAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCollectorForUserNameResponse> GetCollectorForUserNameAsync(string userName) {
            OCalcLE_ServerControl.OCalcLEService.GetCollectorForUserNameRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetCollectorForUserNameRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetCollectorForUserNameRequestBody();
            inValue.Body.userName = userName;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetCollectorForUserNameAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetCollectorsForCustomerResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetCollectorsForCustomer(OCalcLE_ServerControl.OCalcLEService.GetCollectorsForCustomerRequest request) {
            return base.Channel.GetCollectorsForCustomer(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Collector[] GetCollectorsForCustomer(OCalcLE_ServerControl.OCalcLEService.Customer customer) {
            OCalcLE_ServerControl.OCalcLEService.GetCollectorsForCustomerRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetCollectorsForCustomerRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetCollectorsForCustomerRequestBody();
            inValue.Body.customer = customer;
            OCalcLE_ServerControl.OCalcLEService.GetCollectorsForCustomerResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetCollectorsForCustomer(inValue);
            return retVal.Body.GetCollectorsForCustomerResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCollectorsForCustomerResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetCollectorsForCustomerAsync(OCalcLE_ServerControl.OCalcLEService.GetCollectorsForCustomerRequest request) {
            return base.Channel.GetCollectorsForCustomerAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCollectorsForCustomerResponse> GetCollectorsForCustomerAsync(OCalcLE_ServerControl.OCalcLEService.Customer customer) {
            OCalcLE_ServerControl.OCalcLEService.GetCollectorsForCustomerRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetCollectorsForCustomerRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetCollectorsForCustomerRequestBody();
            inValue.Body.customer = customer;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetCollectorsForCustomerAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetCollectorsForProjectResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetCollectorsForProject(OCalcLE_ServerControl.OCalcLEService.GetCollectorsForProjectRequest request) {
            return base.Channel.GetCollectorsForProject(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Collector[] GetCollectorsForProject(OCalcLE_ServerControl.OCalcLEService.Project project) {
            OCalcLE_ServerControl.OCalcLEService.GetCollectorsForProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetCollectorsForProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetCollectorsForProjectRequestBody();
            inValue.Body.project = project;
            OCalcLE_ServerControl.OCalcLEService.GetCollectorsForProjectResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetCollectorsForProject(inValue);
            return retVal.Body.GetCollectorsForProjectResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCollectorsForProjectResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetCollectorsForProjectAsync(OCalcLE_ServerControl.OCalcLEService.GetCollectorsForProjectRequest request) {
            return base.Channel.GetCollectorsForProjectAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCollectorsForProjectResponse> GetCollectorsForProjectAsync(OCalcLE_ServerControl.OCalcLEService.Project project) {
            OCalcLE_ServerControl.OCalcLEService.GetCollectorsForProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetCollectorsForProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetCollectorsForProjectRequestBody();
            inValue.Body.project = project;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetCollectorsForProjectAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetProjectsResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetProjects(OCalcLE_ServerControl.OCalcLEService.GetProjectsRequest request) {
            return base.Channel.GetProjects(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Project[] GetProjects() {
            OCalcLE_ServerControl.OCalcLEService.GetProjectsRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetProjectsRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetProjectsRequestBody();
            OCalcLE_ServerControl.OCalcLEService.GetProjectsResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetProjects(inValue);
            return retVal.Body.GetProjectsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetProjectsResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetProjectsAsync(OCalcLE_ServerControl.OCalcLEService.GetProjectsRequest request) {
            return base.Channel.GetProjectsAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetProjectsResponse> GetProjectsAsync() {
            OCalcLE_ServerControl.OCalcLEService.GetProjectsRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetProjectsRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetProjectsRequestBody();
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetProjectsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetProjectsForCollectorResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetProjectsForCollector(OCalcLE_ServerControl.OCalcLEService.GetProjectsForCollectorRequest request) {
            return base.Channel.GetProjectsForCollector(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Project[] GetProjectsForCollector(OCalcLE_ServerControl.OCalcLEService.Collector collector) {
            OCalcLE_ServerControl.OCalcLEService.GetProjectsForCollectorRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetProjectsForCollectorRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetProjectsForCollectorRequestBody();
            inValue.Body.collector = collector;
            OCalcLE_ServerControl.OCalcLEService.GetProjectsForCollectorResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetProjectsForCollector(inValue);
            return retVal.Body.GetProjectsForCollectorResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetProjectsForCollectorResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetProjectsForCollectorAsync(OCalcLE_ServerControl.OCalcLEService.GetProjectsForCollectorRequest request) {
            return base.Channel.GetProjectsForCollectorAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetProjectsForCollectorResponse> GetProjectsForCollectorAsync(OCalcLE_ServerControl.OCalcLEService.Collector collector) {
            OCalcLE_ServerControl.OCalcLEService.GetProjectsForCollectorRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetProjectsForCollectorRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetProjectsForCollectorRequestBody();
            inValue.Body.collector = collector;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetProjectsForCollectorAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetAnalysisResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetAnalysis(OCalcLE_ServerControl.OCalcLEService.GetAnalysisRequest request) {
            return base.Channel.GetAnalysis(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Analysis GetAnalysis(string analysisId) {
            OCalcLE_ServerControl.OCalcLEService.GetAnalysisRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetAnalysisRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetAnalysisRequestBody();
            inValue.Body.analysisId = analysisId;
            OCalcLE_ServerControl.OCalcLEService.GetAnalysisResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetAnalysis(inValue);
            return retVal.Body.GetAnalysisResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetAnalysisResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetAnalysisAsync(OCalcLE_ServerControl.OCalcLEService.GetAnalysisRequest request) {
            return base.Channel.GetAnalysisAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetAnalysisResponse> GetAnalysisAsync(string analysisId) {
            OCalcLE_ServerControl.OCalcLEService.GetAnalysisRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetAnalysisRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetAnalysisRequestBody();
            inValue.Body.analysisId = analysisId;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetAnalysisAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetAnalysesForProjectCollectorResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetAnalysesForProjectCollector(OCalcLE_ServerControl.OCalcLEService.GetAnalysesForProjectCollectorRequest request) {
            return base.Channel.GetAnalysesForProjectCollector(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Analysis[] GetAnalysesForProjectCollector(OCalcLE_ServerControl.OCalcLEService.Project project, OCalcLE_ServerControl.OCalcLEService.Collector collector) {
            OCalcLE_ServerControl.OCalcLEService.GetAnalysesForProjectCollectorRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetAnalysesForProjectCollectorRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetAnalysesForProjectCollectorRequestBody();
            inValue.Body.project = project;
            inValue.Body.collector = collector;
            OCalcLE_ServerControl.OCalcLEService.GetAnalysesForProjectCollectorResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetAnalysesForProjectCollector(inValue);
            return retVal.Body.GetAnalysesForProjectCollectorResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetAnalysesForProjectCollectorResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetAnalysesForProjectCollectorAsync(OCalcLE_ServerControl.OCalcLEService.GetAnalysesForProjectCollectorRequest request) {
            return base.Channel.GetAnalysesForProjectCollectorAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetAnalysesForProjectCollectorResponse> GetAnalysesForProjectCollectorAsync(OCalcLE_ServerControl.OCalcLEService.Project project, OCalcLE_ServerControl.OCalcLEService.Collector collector) {
            OCalcLE_ServerControl.OCalcLEService.GetAnalysesForProjectCollectorRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetAnalysesForProjectCollectorRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetAnalysesForProjectCollectorRequestBody();
            inValue.Body.project = project;
            inValue.Body.collector = collector;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetAnalysesForProjectCollectorAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetAnalysisIdsForProjectCollectorResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetAnalysisIdsForProjectCollector(OCalcLE_ServerControl.OCalcLEService.GetAnalysisIdsForProjectCollectorRequest request) {
            return base.Channel.GetAnalysisIdsForProjectCollector(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.ArrayOfString GetAnalysisIdsForProjectCollector(OCalcLE_ServerControl.OCalcLEService.Project project, OCalcLE_ServerControl.OCalcLEService.Collector collector) {
            OCalcLE_ServerControl.OCalcLEService.GetAnalysisIdsForProjectCollectorRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetAnalysisIdsForProjectCollectorRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetAnalysisIdsForProjectCollectorRequestBody();
            inValue.Body.project = project;
            inValue.Body.collector = collector;
            OCalcLE_ServerControl.OCalcLEService.GetAnalysisIdsForProjectCollectorResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetAnalysisIdsForProjectCollector(inValue);
            return retVal.Body.GetAnalysisIdsForProjectCollectorResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetAnalysisIdsForProjectCollectorResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetAnalysisIdsForProjectCollectorAsync(OCalcLE_ServerControl.OCalcLEService.GetAnalysisIdsForProjectCollectorRequest request) {
            return base.Channel.GetAnalysisIdsForProjectCollectorAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetAnalysisIdsForProjectCollectorResponse> GetAnalysisIdsForProjectCollectorAsync(OCalcLE_ServerControl.OCalcLEService.Project project, OCalcLE_ServerControl.OCalcLEService.Collector collector) {
            OCalcLE_ServerControl.OCalcLEService.GetAnalysisIdsForProjectCollectorRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetAnalysisIdsForProjectCollectorRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetAnalysisIdsForProjectCollectorRequestBody();
            inValue.Body.project = project;
            inValue.Body.collector = collector;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetAnalysisIdsForProjectCollectorAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetImageBlobResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetImageBlob(OCalcLE_ServerControl.OCalcLEService.GetImageBlobRequest request) {
            return base.Channel.GetImageBlob(request);
        }
        
        public string GetImageBlob(string imageId) {
            OCalcLE_ServerControl.OCalcLEService.GetImageBlobRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetImageBlobRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetImageBlobRequestBody();
            inValue.Body.imageId = imageId;
            OCalcLE_ServerControl.OCalcLEService.GetImageBlobResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetImageBlob(inValue);
            return retVal.Body.GetImageBlobResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetImageBlobResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetImageBlobAsync(OCalcLE_ServerControl.OCalcLEService.GetImageBlobRequest request) {
            return base.Channel.GetImageBlobAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetImageBlobResponse> GetImageBlobAsync(string imageId) {
            OCalcLE_ServerControl.OCalcLEService.GetImageBlobRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetImageBlobRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetImageBlobRequestBody();
            inValue.Body.imageId = imageId;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetImageBlobAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetImageIdsForAnalysisResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetImageIdsForAnalysis(OCalcLE_ServerControl.OCalcLEService.GetImageIdsForAnalysisRequest request) {
            return base.Channel.GetImageIdsForAnalysis(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.ArrayOfString GetImageIdsForAnalysis(string analysisId) {
            OCalcLE_ServerControl.OCalcLEService.GetImageIdsForAnalysisRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetImageIdsForAnalysisRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetImageIdsForAnalysisRequestBody();
            inValue.Body.analysisId = analysisId;
            OCalcLE_ServerControl.OCalcLEService.GetImageIdsForAnalysisResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetImageIdsForAnalysis(inValue);
            return retVal.Body.GetImageIdsForAnalysisResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetImageIdsForAnalysisResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetImageIdsForAnalysisAsync(OCalcLE_ServerControl.OCalcLEService.GetImageIdsForAnalysisRequest request) {
            return base.Channel.GetImageIdsForAnalysisAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetImageIdsForAnalysisResponse> GetImageIdsForAnalysisAsync(string analysisId) {
            OCalcLE_ServerControl.OCalcLEService.GetImageIdsForAnalysisRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetImageIdsForAnalysisRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetImageIdsForAnalysisRequestBody();
            inValue.Body.analysisId = analysisId;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetImageIdsForAnalysisAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetProjectResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetProject(OCalcLE_ServerControl.OCalcLEService.GetProjectRequest request) {
            return base.Channel.GetProject(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Project GetProject(string projectId) {
            OCalcLE_ServerControl.OCalcLEService.GetProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetProjectRequestBody();
            inValue.Body.projectId = projectId;
            OCalcLE_ServerControl.OCalcLEService.GetProjectResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetProject(inValue);
            return retVal.Body.GetProjectResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetProjectResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetProjectAsync(OCalcLE_ServerControl.OCalcLEService.GetProjectRequest request) {
            return base.Channel.GetProjectAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetProjectResponse> GetProjectAsync(string projectId) {
            OCalcLE_ServerControl.OCalcLEService.GetProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetProjectRequestBody();
            inValue.Body.projectId = projectId;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetProjectAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetAnalysisInfoForProjectResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetAnalysisInfoForProject(OCalcLE_ServerControl.OCalcLEService.GetAnalysisInfoForProjectRequest request) {
            return base.Channel.GetAnalysisInfoForProject(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Analysis[] GetAnalysisInfoForProject(OCalcLE_ServerControl.OCalcLEService.Project project, bool onlyUndownloaded, System.Nullable<System.DateTime> startDateTime, System.Nullable<System.DateTime> endDateTime) {
            OCalcLE_ServerControl.OCalcLEService.GetAnalysisInfoForProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetAnalysisInfoForProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetAnalysisInfoForProjectRequestBody();
            inValue.Body.project = project;
            inValue.Body.onlyUndownloaded = onlyUndownloaded;
            inValue.Body.startDateTime = startDateTime;
            inValue.Body.endDateTime = endDateTime;
            OCalcLE_ServerControl.OCalcLEService.GetAnalysisInfoForProjectResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetAnalysisInfoForProject(inValue);
            return retVal.Body.GetAnalysisInfoForProjectResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetAnalysisInfoForProjectResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetAnalysisInfoForProjectAsync(OCalcLE_ServerControl.OCalcLEService.GetAnalysisInfoForProjectRequest request) {
            return base.Channel.GetAnalysisInfoForProjectAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetAnalysisInfoForProjectResponse> GetAnalysisInfoForProjectAsync(OCalcLE_ServerControl.OCalcLEService.Project project, bool onlyUndownloaded, System.Nullable<System.DateTime> startDateTime, System.Nullable<System.DateTime> endDateTime) {
            OCalcLE_ServerControl.OCalcLEService.GetAnalysisInfoForProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetAnalysisInfoForProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetAnalysisInfoForProjectRequestBody();
            inValue.Body.project = project;
            inValue.Body.onlyUndownloaded = onlyUndownloaded;
            inValue.Body.startDateTime = startDateTime;
            inValue.Body.endDateTime = endDateTime;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetAnalysisInfoForProjectAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetSchemaResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetSchema(OCalcLE_ServerControl.OCalcLEService.GetSchemaRequest request) {
            return base.Channel.GetSchema(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Schema GetSchema(string schemaId) {
            OCalcLE_ServerControl.OCalcLEService.GetSchemaRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetSchemaRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetSchemaRequestBody();
            inValue.Body.schemaId = schemaId;
            OCalcLE_ServerControl.OCalcLEService.GetSchemaResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetSchema(inValue);
            return retVal.Body.GetSchemaResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetSchemaResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetSchemaAsync(OCalcLE_ServerControl.OCalcLEService.GetSchemaRequest request) {
            return base.Channel.GetSchemaAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetSchemaResponse> GetSchemaAsync(string schemaId) {
            OCalcLE_ServerControl.OCalcLEService.GetSchemaRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetSchemaRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetSchemaRequestBody();
            inValue.Body.schemaId = schemaId;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetSchemaAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetSchemasForProjectResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetSchemasForProject(OCalcLE_ServerControl.OCalcLEService.GetSchemasForProjectRequest request) {
            return base.Channel.GetSchemasForProject(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Schema[] GetSchemasForProject(OCalcLE_ServerControl.OCalcLEService.Project project) {
            OCalcLE_ServerControl.OCalcLEService.GetSchemasForProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetSchemasForProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetSchemasForProjectRequestBody();
            inValue.Body.project = project;
            OCalcLE_ServerControl.OCalcLEService.GetSchemasForProjectResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetSchemasForProject(inValue);
            return retVal.Body.GetSchemasForProjectResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetSchemasForProjectResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetSchemasForProjectAsync(OCalcLE_ServerControl.OCalcLEService.GetSchemasForProjectRequest request) {
            return base.Channel.GetSchemasForProjectAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetSchemasForProjectResponse> GetSchemasForProjectAsync(OCalcLE_ServerControl.OCalcLEService.Project project) {
            OCalcLE_ServerControl.OCalcLEService.GetSchemasForProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetSchemasForProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetSchemasForProjectRequestBody();
            inValue.Body.project = project;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetSchemasForProjectAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetActiveSchemaForProjectResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetActiveSchemaForProject(OCalcLE_ServerControl.OCalcLEService.GetActiveSchemaForProjectRequest request) {
            return base.Channel.GetActiveSchemaForProject(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Schema GetActiveSchemaForProject(OCalcLE_ServerControl.OCalcLEService.Project project) {
            OCalcLE_ServerControl.OCalcLEService.GetActiveSchemaForProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetActiveSchemaForProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetActiveSchemaForProjectRequestBody();
            inValue.Body.project = project;
            OCalcLE_ServerControl.OCalcLEService.GetActiveSchemaForProjectResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetActiveSchemaForProject(inValue);
            return retVal.Body.GetActiveSchemaForProjectResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetActiveSchemaForProjectResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetActiveSchemaForProjectAsync(OCalcLE_ServerControl.OCalcLEService.GetActiveSchemaForProjectRequest request) {
            return base.Channel.GetActiveSchemaForProjectAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetActiveSchemaForProjectResponse> GetActiveSchemaForProjectAsync(OCalcLE_ServerControl.OCalcLEService.Project project) {
            OCalcLE_ServerControl.OCalcLEService.GetActiveSchemaForProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetActiveSchemaForProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetActiveSchemaForProjectRequestBody();
            inValue.Body.project = project;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetActiveSchemaForProjectAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetSchemaInfoForProjectResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetSchemaInfoForProject(OCalcLE_ServerControl.OCalcLEService.GetSchemaInfoForProjectRequest request) {
            return base.Channel.GetSchemaInfoForProject(request);
        }
        
        public OCalcLE_ServerControl.OCalcLEService.Schema[] GetSchemaInfoForProject(OCalcLE_ServerControl.OCalcLEService.Project project) {
            OCalcLE_ServerControl.OCalcLEService.GetSchemaInfoForProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetSchemaInfoForProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetSchemaInfoForProjectRequestBody();
            inValue.Body.project = project;
            OCalcLE_ServerControl.OCalcLEService.GetSchemaInfoForProjectResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetSchemaInfoForProject(inValue);
            return retVal.Body.GetSchemaInfoForProjectResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetSchemaInfoForProjectResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetSchemaInfoForProjectAsync(OCalcLE_ServerControl.OCalcLEService.GetSchemaInfoForProjectRequest request) {
            return base.Channel.GetSchemaInfoForProjectAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetSchemaInfoForProjectResponse> GetSchemaInfoForProjectAsync(OCalcLE_ServerControl.OCalcLEService.Project project) {
            OCalcLE_ServerControl.OCalcLEService.GetSchemaInfoForProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetSchemaInfoForProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetSchemaInfoForProjectRequestBody();
            inValue.Body.project = project;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetSchemaInfoForProjectAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.GetSchemaIdforInternalIdResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetSchemaIdforInternalId(OCalcLE_ServerControl.OCalcLEService.GetSchemaIdforInternalIdRequest request) {
            return base.Channel.GetSchemaIdforInternalId(request);
        }
        
        public string GetSchemaIdforInternalId(string internalSchemaId) {
            OCalcLE_ServerControl.OCalcLEService.GetSchemaIdforInternalIdRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetSchemaIdforInternalIdRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetSchemaIdforInternalIdRequestBody();
            inValue.Body.internalSchemaId = internalSchemaId;
            OCalcLE_ServerControl.OCalcLEService.GetSchemaIdforInternalIdResponse retVal = ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetSchemaIdforInternalId(inValue);
            return retVal.Body.GetSchemaIdforInternalIdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetSchemaIdforInternalIdResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.GetSchemaIdforInternalIdAsync(OCalcLE_ServerControl.OCalcLEService.GetSchemaIdforInternalIdRequest request) {
            return base.Channel.GetSchemaIdforInternalIdAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetSchemaIdforInternalIdResponse> GetSchemaIdforInternalIdAsync(string internalSchemaId) {
            OCalcLE_ServerControl.OCalcLEService.GetSchemaIdforInternalIdRequest inValue = new OCalcLE_ServerControl.OCalcLEService.GetSchemaIdforInternalIdRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.GetSchemaIdforInternalIdRequestBody();
            inValue.Body.internalSchemaId = internalSchemaId;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).GetSchemaIdforInternalIdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.UpdateCustomerResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.UpdateCustomer(OCalcLE_ServerControl.OCalcLEService.UpdateCustomerRequest request) {
            return base.Channel.UpdateCustomer(request);
        }
        
        public void UpdateCustomer(OCalcLE_ServerControl.OCalcLEService.Customer customer) {
            OCalcLE_ServerControl.OCalcLEService.UpdateCustomerRequest inValue = new OCalcLE_ServerControl.OCalcLEService.UpdateCustomerRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.UpdateCustomerRequestBody();
            inValue.Body.customer = customer;
            ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).UpdateCustomer(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.UpdateCustomerResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.UpdateCustomerAsync(OCalcLE_ServerControl.OCalcLEService.UpdateCustomerRequest request) {
            return base.Channel.UpdateCustomerAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.UpdateCustomerResponse> UpdateCustomerAsync(OCalcLE_ServerControl.OCalcLEService.Customer customer) {
            OCalcLE_ServerControl.OCalcLEService.UpdateCustomerRequest inValue = new OCalcLE_ServerControl.OCalcLEService.UpdateCustomerRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.UpdateCustomerRequestBody();
            inValue.Body.customer = customer;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).UpdateCustomerAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.UpdateProjectResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.UpdateProject(OCalcLE_ServerControl.OCalcLEService.UpdateProjectRequest request) {
            return base.Channel.UpdateProject(request);
        }
        
        public void UpdateProject(OCalcLE_ServerControl.OCalcLEService.Project project) {
            OCalcLE_ServerControl.OCalcLEService.UpdateProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.UpdateProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.UpdateProjectRequestBody();
            inValue.Body.project = project;
            ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).UpdateProject(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.UpdateProjectResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.UpdateProjectAsync(OCalcLE_ServerControl.OCalcLEService.UpdateProjectRequest request) {
            return base.Channel.UpdateProjectAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.UpdateProjectResponse> UpdateProjectAsync(OCalcLE_ServerControl.OCalcLEService.Project project) {
            OCalcLE_ServerControl.OCalcLEService.UpdateProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.UpdateProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.UpdateProjectRequestBody();
            inValue.Body.project = project;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).UpdateProjectAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.UpdateSchemaResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.UpdateSchema(OCalcLE_ServerControl.OCalcLEService.UpdateSchemaRequest request) {
            return base.Channel.UpdateSchema(request);
        }
        
        public void UpdateSchema(OCalcLE_ServerControl.OCalcLEService.Schema schema) {
            OCalcLE_ServerControl.OCalcLEService.UpdateSchemaRequest inValue = new OCalcLE_ServerControl.OCalcLEService.UpdateSchemaRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.UpdateSchemaRequestBody();
            inValue.Body.schema = schema;
            ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).UpdateSchema(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.UpdateSchemaResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.UpdateSchemaAsync(OCalcLE_ServerControl.OCalcLEService.UpdateSchemaRequest request) {
            return base.Channel.UpdateSchemaAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.UpdateSchemaResponse> UpdateSchemaAsync(OCalcLE_ServerControl.OCalcLEService.Schema schema) {
            OCalcLE_ServerControl.OCalcLEService.UpdateSchemaRequest inValue = new OCalcLE_ServerControl.OCalcLEService.UpdateSchemaRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.UpdateSchemaRequestBody();
            inValue.Body.schema = schema;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).UpdateSchemaAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.UpdateCollectorResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.UpdateCollector(OCalcLE_ServerControl.OCalcLEService.UpdateCollectorRequest request) {
            return base.Channel.UpdateCollector(request);
        }
        
        public void UpdateCollector(OCalcLE_ServerControl.OCalcLEService.Collector collector) {
            OCalcLE_ServerControl.OCalcLEService.UpdateCollectorRequest inValue = new OCalcLE_ServerControl.OCalcLEService.UpdateCollectorRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.UpdateCollectorRequestBody();
            inValue.Body.collector = collector;
            ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).UpdateCollector(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.UpdateCollectorResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.UpdateCollectorAsync(OCalcLE_ServerControl.OCalcLEService.UpdateCollectorRequest request) {
            return base.Channel.UpdateCollectorAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.UpdateCollectorResponse> UpdateCollectorAsync(OCalcLE_ServerControl.OCalcLEService.Collector collector) {
            OCalcLE_ServerControl.OCalcLEService.UpdateCollectorRequest inValue = new OCalcLE_ServerControl.OCalcLEService.UpdateCollectorRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.UpdateCollectorRequestBody();
            inValue.Body.collector = collector;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).UpdateCollectorAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.UpdateAnalysisResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.UpdateAnalysis(OCalcLE_ServerControl.OCalcLEService.UpdateAnalysisRequest request) {
            return base.Channel.UpdateAnalysis(request);
        }
        
        public void UpdateAnalysis(OCalcLE_ServerControl.OCalcLEService.Analysis analysis) {
            OCalcLE_ServerControl.OCalcLEService.UpdateAnalysisRequest inValue = new OCalcLE_ServerControl.OCalcLEService.UpdateAnalysisRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.UpdateAnalysisRequestBody();
            inValue.Body.analysis = analysis;
            ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).UpdateAnalysis(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.UpdateAnalysisResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.UpdateAnalysisAsync(OCalcLE_ServerControl.OCalcLEService.UpdateAnalysisRequest request) {
            return base.Channel.UpdateAnalysisAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.UpdateAnalysisResponse> UpdateAnalysisAsync(OCalcLE_ServerControl.OCalcLEService.Analysis analysis) {
            OCalcLE_ServerControl.OCalcLEService.UpdateAnalysisRequest inValue = new OCalcLE_ServerControl.OCalcLEService.UpdateAnalysisRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.UpdateAnalysisRequestBody();
            inValue.Body.analysis = analysis;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).UpdateAnalysisAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.UpdateCollectorProjectLinkResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.UpdateCollectorProjectLink(OCalcLE_ServerControl.OCalcLEService.UpdateCollectorProjectLinkRequest request) {
            return base.Channel.UpdateCollectorProjectLink(request);
        }
        
        public void UpdateCollectorProjectLink(OCalcLE_ServerControl.OCalcLEService.CollectorProjectLink collectorProjectLink) {
            OCalcLE_ServerControl.OCalcLEService.UpdateCollectorProjectLinkRequest inValue = new OCalcLE_ServerControl.OCalcLEService.UpdateCollectorProjectLinkRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.UpdateCollectorProjectLinkRequestBody();
            inValue.Body.collectorProjectLink = collectorProjectLink;
            ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).UpdateCollectorProjectLink(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.UpdateCollectorProjectLinkResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.UpdateCollectorProjectLinkAsync(OCalcLE_ServerControl.OCalcLEService.UpdateCollectorProjectLinkRequest request) {
            return base.Channel.UpdateCollectorProjectLinkAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.UpdateCollectorProjectLinkResponse> UpdateCollectorProjectLinkAsync(OCalcLE_ServerControl.OCalcLEService.CollectorProjectLink collectorProjectLink) {
            OCalcLE_ServerControl.OCalcLEService.UpdateCollectorProjectLinkRequest inValue = new OCalcLE_ServerControl.OCalcLEService.UpdateCollectorProjectLinkRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.UpdateCollectorProjectLinkRequestBody();
            inValue.Body.collectorProjectLink = collectorProjectLink;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).UpdateCollectorProjectLinkAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OCalcLE_ServerControl.OCalcLEService.RemoveCollectorFromProjectResponse OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.RemoveCollectorFromProject(OCalcLE_ServerControl.OCalcLEService.RemoveCollectorFromProjectRequest request) {
            return base.Channel.RemoveCollectorFromProject(request);
        }
        
        public void RemoveCollectorFromProject(OCalcLE_ServerControl.OCalcLEService.Project project, OCalcLE_ServerControl.OCalcLEService.Collector collector) {
            OCalcLE_ServerControl.OCalcLEService.RemoveCollectorFromProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.RemoveCollectorFromProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.RemoveCollectorFromProjectRequestBody();
            inValue.Body.project = project;
            inValue.Body.collector = collector;
            ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).RemoveCollectorFromProject(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.RemoveCollectorFromProjectResponse> OCalcLE_ServerControl.OCalcLEService.IOCalcLEService.RemoveCollectorFromProjectAsync(OCalcLE_ServerControl.OCalcLEService.RemoveCollectorFromProjectRequest request) {
            return base.Channel.RemoveCollectorFromProjectAsync(request);
        }
        
        public System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.RemoveCollectorFromProjectResponse> RemoveCollectorFromProjectAsync(OCalcLE_ServerControl.OCalcLEService.Project project, OCalcLE_ServerControl.OCalcLEService.Collector collector) {
            OCalcLE_ServerControl.OCalcLEService.RemoveCollectorFromProjectRequest inValue = new OCalcLE_ServerControl.OCalcLEService.RemoveCollectorFromProjectRequest();
            inValue.Body = new OCalcLE_ServerControl.OCalcLEService.RemoveCollectorFromProjectRequestBody();
            inValue.Body.project = project;
            inValue.Body.collector = collector;
            return ((OCalcLE_ServerControl.OCalcLEService.IOCalcLEService)(this)).RemoveCollectorFromProjectAsync(inValue);
        }
    }
}
