namespace OCalcLE_ServerControl.OCalcLEService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="OCalcLEService.IOCalcLEService")]
    public interface IOCalcLEService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/Ping", ReplyAction="http://tempuri.org/IOCalcLEService/PingResponse")]
        void Ping();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/Ping", ReplyAction="http://tempuri.org/IOCalcLEService/PingResponse")]
        System.Threading.Tasks.Task PingAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddAnalysis", ReplyAction="http://tempuri.org/IOCalcLEService/AddAnalysisResponse")]
        OCalcLE_ServerControl.OCalcLEService.AddAnalysisResponse AddAnalysis(OCalcLE_ServerControl.OCalcLEService.AddAnalysisRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddAnalysis", ReplyAction="http://tempuri.org/IOCalcLEService/AddAnalysisResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddAnalysisResponse> AddAnalysisAsync(OCalcLE_ServerControl.OCalcLEService.AddAnalysisRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddCustomer", ReplyAction="http://tempuri.org/IOCalcLEService/AddCustomerResponse")]
        OCalcLE_ServerControl.OCalcLEService.AddCustomerResponse AddCustomer(OCalcLE_ServerControl.OCalcLEService.AddCustomerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddCustomer", ReplyAction="http://tempuri.org/IOCalcLEService/AddCustomerResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddCustomerResponse> AddCustomerAsync(OCalcLE_ServerControl.OCalcLEService.AddCustomerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddCollector", ReplyAction="http://tempuri.org/IOCalcLEService/AddCollectorResponse")]
        OCalcLE_ServerControl.OCalcLEService.AddCollectorResponse AddCollector(OCalcLE_ServerControl.OCalcLEService.AddCollectorRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddCollector", ReplyAction="http://tempuri.org/IOCalcLEService/AddCollectorResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddCollectorResponse> AddCollectorAsync(OCalcLE_ServerControl.OCalcLEService.AddCollectorRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddSchema", ReplyAction="http://tempuri.org/IOCalcLEService/AddSchemaResponse")]
        OCalcLE_ServerControl.OCalcLEService.AddSchemaResponse AddSchema(OCalcLE_ServerControl.OCalcLEService.AddSchemaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddSchema", ReplyAction="http://tempuri.org/IOCalcLEService/AddSchemaResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddSchemaResponse> AddSchemaAsync(OCalcLE_ServerControl.OCalcLEService.AddSchemaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddProject", ReplyAction="http://tempuri.org/IOCalcLEService/AddProjectResponse")]
        OCalcLE_ServerControl.OCalcLEService.AddProjectResponse AddProject(OCalcLE_ServerControl.OCalcLEService.AddProjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddProject", ReplyAction="http://tempuri.org/IOCalcLEService/AddProjectResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddProjectResponse> AddProjectAsync(OCalcLE_ServerControl.OCalcLEService.AddProjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddCollectorToCustomer", ReplyAction="http://tempuri.org/IOCalcLEService/AddCollectorToCustomerResponse")]
        OCalcLE_ServerControl.OCalcLEService.AddCollectorToCustomerResponse AddCollectorToCustomer(OCalcLE_ServerControl.OCalcLEService.AddCollectorToCustomerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddCollectorToCustomer", ReplyAction="http://tempuri.org/IOCalcLEService/AddCollectorToCustomerResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddCollectorToCustomerResponse> AddCollectorToCustomerAsync(OCalcLE_ServerControl.OCalcLEService.AddCollectorToCustomerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddCollectorToProject", ReplyAction="http://tempuri.org/IOCalcLEService/AddCollectorToProjectResponse")]
        OCalcLE_ServerControl.OCalcLEService.AddCollectorToProjectResponse AddCollectorToProject(OCalcLE_ServerControl.OCalcLEService.AddCollectorToProjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddCollectorToProject", ReplyAction="http://tempuri.org/IOCalcLEService/AddCollectorToProjectResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddCollectorToProjectResponse> AddCollectorToProjectAsync(OCalcLE_ServerControl.OCalcLEService.AddCollectorToProjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddImageBlob", ReplyAction="http://tempuri.org/IOCalcLEService/AddImageBlobResponse")]
        OCalcLE_ServerControl.OCalcLEService.AddImageBlobResponse AddImageBlob(OCalcLE_ServerControl.OCalcLEService.AddImageBlobRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddImageBlob", ReplyAction="http://tempuri.org/IOCalcLEService/AddImageBlobResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddImageBlobResponse> AddImageBlobAsync(OCalcLE_ServerControl.OCalcLEService.AddImageBlobRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddImageAnaysisLink", ReplyAction="http://tempuri.org/IOCalcLEService/AddImageAnaysisLinkResponse")]
        OCalcLE_ServerControl.OCalcLEService.AddImageAnaysisLinkResponse AddImageAnaysisLink(OCalcLE_ServerControl.OCalcLEService.AddImageAnaysisLinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddImageAnaysisLink", ReplyAction="http://tempuri.org/IOCalcLEService/AddImageAnaysisLinkResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddImageAnaysisLinkResponse> AddImageAnaysisLinkAsync(OCalcLE_ServerControl.OCalcLEService.AddImageAnaysisLinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddInternalSchemaLink", ReplyAction="http://tempuri.org/IOCalcLEService/AddInternalSchemaLinkResponse")]
        OCalcLE_ServerControl.OCalcLEService.AddInternalSchemaLinkResponse AddInternalSchemaLink(OCalcLE_ServerControl.OCalcLEService.AddInternalSchemaLinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/AddInternalSchemaLink", ReplyAction="http://tempuri.org/IOCalcLEService/AddInternalSchemaLinkResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.AddInternalSchemaLinkResponse> AddInternalSchemaLinkAsync(OCalcLE_ServerControl.OCalcLEService.AddInternalSchemaLinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetCustomers", ReplyAction="http://tempuri.org/IOCalcLEService/GetCustomersResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetCustomersResponse GetCustomers(OCalcLE_ServerControl.OCalcLEService.GetCustomersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetCustomers", ReplyAction="http://tempuri.org/IOCalcLEService/GetCustomersResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCustomersResponse> GetCustomersAsync(OCalcLE_ServerControl.OCalcLEService.GetCustomersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetCustomer", ReplyAction="http://tempuri.org/IOCalcLEService/GetCustomerResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetCustomerResponse GetCustomer(OCalcLE_ServerControl.OCalcLEService.GetCustomerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetCustomer", ReplyAction="http://tempuri.org/IOCalcLEService/GetCustomerResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCustomerResponse> GetCustomerAsync(OCalcLE_ServerControl.OCalcLEService.GetCustomerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetCustomersForCollector", ReplyAction="http://tempuri.org/IOCalcLEService/GetCustomersForCollectorResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetCustomersForCollectorResponse GetCustomersForCollector(OCalcLE_ServerControl.OCalcLEService.GetCustomersForCollectorRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetCustomersForCollector", ReplyAction="http://tempuri.org/IOCalcLEService/GetCustomersForCollectorResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCustomersForCollectorResponse> GetCustomersForCollectorAsync(OCalcLE_ServerControl.OCalcLEService.GetCustomersForCollectorRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetCollectorProjectLink", ReplyAction="http://tempuri.org/IOCalcLEService/GetCollectorProjectLinkResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetCollectorProjectLinkResponse GetCollectorProjectLink(OCalcLE_ServerControl.OCalcLEService.GetCollectorProjectLinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetCollectorProjectLink", ReplyAction="http://tempuri.org/IOCalcLEService/GetCollectorProjectLinkResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCollectorProjectLinkResponse> GetCollectorProjectLinkAsync(OCalcLE_ServerControl.OCalcLEService.GetCollectorProjectLinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetCollectorForUserName", ReplyAction="http://tempuri.org/IOCalcLEService/GetCollectorForUserNameResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetCollectorForUserNameResponse GetCollectorForUserName(OCalcLE_ServerControl.OCalcLEService.GetCollectorForUserNameRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetCollectorForUserName", ReplyAction="http://tempuri.org/IOCalcLEService/GetCollectorForUserNameResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCollectorForUserNameResponse> GetCollectorForUserNameAsync(OCalcLE_ServerControl.OCalcLEService.GetCollectorForUserNameRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetCollectorsForCustomer", ReplyAction="http://tempuri.org/IOCalcLEService/GetCollectorsForCustomerResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetCollectorsForCustomerResponse GetCollectorsForCustomer(OCalcLE_ServerControl.OCalcLEService.GetCollectorsForCustomerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetCollectorsForCustomer", ReplyAction="http://tempuri.org/IOCalcLEService/GetCollectorsForCustomerResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCollectorsForCustomerResponse> GetCollectorsForCustomerAsync(OCalcLE_ServerControl.OCalcLEService.GetCollectorsForCustomerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetCollectorsForProject", ReplyAction="http://tempuri.org/IOCalcLEService/GetCollectorsForProjectResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetCollectorsForProjectResponse GetCollectorsForProject(OCalcLE_ServerControl.OCalcLEService.GetCollectorsForProjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetCollectorsForProject", ReplyAction="http://tempuri.org/IOCalcLEService/GetCollectorsForProjectResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetCollectorsForProjectResponse> GetCollectorsForProjectAsync(OCalcLE_ServerControl.OCalcLEService.GetCollectorsForProjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetProjects", ReplyAction="http://tempuri.org/IOCalcLEService/GetProjectsResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetProjectsResponse GetProjects(OCalcLE_ServerControl.OCalcLEService.GetProjectsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetProjects", ReplyAction="http://tempuri.org/IOCalcLEService/GetProjectsResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetProjectsResponse> GetProjectsAsync(OCalcLE_ServerControl.OCalcLEService.GetProjectsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetProjectsForCollector", ReplyAction="http://tempuri.org/IOCalcLEService/GetProjectsForCollectorResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetProjectsForCollectorResponse GetProjectsForCollector(OCalcLE_ServerControl.OCalcLEService.GetProjectsForCollectorRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetProjectsForCollector", ReplyAction="http://tempuri.org/IOCalcLEService/GetProjectsForCollectorResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetProjectsForCollectorResponse> GetProjectsForCollectorAsync(OCalcLE_ServerControl.OCalcLEService.GetProjectsForCollectorRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetAnalysis", ReplyAction="http://tempuri.org/IOCalcLEService/GetAnalysisResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetAnalysisResponse GetAnalysis(OCalcLE_ServerControl.OCalcLEService.GetAnalysisRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetAnalysis", ReplyAction="http://tempuri.org/IOCalcLEService/GetAnalysisResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetAnalysisResponse> GetAnalysisAsync(OCalcLE_ServerControl.OCalcLEService.GetAnalysisRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetAnalysesForProjectCollector", ReplyAction="http://tempuri.org/IOCalcLEService/GetAnalysesForProjectCollectorResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetAnalysesForProjectCollectorResponse GetAnalysesForProjectCollector(OCalcLE_ServerControl.OCalcLEService.GetAnalysesForProjectCollectorRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetAnalysesForProjectCollector", ReplyAction="http://tempuri.org/IOCalcLEService/GetAnalysesForProjectCollectorResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetAnalysesForProjectCollectorResponse> GetAnalysesForProjectCollectorAsync(OCalcLE_ServerControl.OCalcLEService.GetAnalysesForProjectCollectorRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetAnalysisIdsForProjectCollector", ReplyAction="http://tempuri.org/IOCalcLEService/GetAnalysisIdsForProjectCollectorResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetAnalysisIdsForProjectCollectorResponse GetAnalysisIdsForProjectCollector(OCalcLE_ServerControl.OCalcLEService.GetAnalysisIdsForProjectCollectorRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetAnalysisIdsForProjectCollector", ReplyAction="http://tempuri.org/IOCalcLEService/GetAnalysisIdsForProjectCollectorResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetAnalysisIdsForProjectCollectorResponse> GetAnalysisIdsForProjectCollectorAsync(OCalcLE_ServerControl.OCalcLEService.GetAnalysisIdsForProjectCollectorRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetImageBlob", ReplyAction="http://tempuri.org/IOCalcLEService/GetImageBlobResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetImageBlobResponse GetImageBlob(OCalcLE_ServerControl.OCalcLEService.GetImageBlobRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetImageBlob", ReplyAction="http://tempuri.org/IOCalcLEService/GetImageBlobResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetImageBlobResponse> GetImageBlobAsync(OCalcLE_ServerControl.OCalcLEService.GetImageBlobRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetImageIdsForAnalysis", ReplyAction="http://tempuri.org/IOCalcLEService/GetImageIdsForAnalysisResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetImageIdsForAnalysisResponse GetImageIdsForAnalysis(OCalcLE_ServerControl.OCalcLEService.GetImageIdsForAnalysisRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetImageIdsForAnalysis", ReplyAction="http://tempuri.org/IOCalcLEService/GetImageIdsForAnalysisResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetImageIdsForAnalysisResponse> GetImageIdsForAnalysisAsync(OCalcLE_ServerControl.OCalcLEService.GetImageIdsForAnalysisRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetProject", ReplyAction="http://tempuri.org/IOCalcLEService/GetProjectResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetProjectResponse GetProject(OCalcLE_ServerControl.OCalcLEService.GetProjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetProject", ReplyAction="http://tempuri.org/IOCalcLEService/GetProjectResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetProjectResponse> GetProjectAsync(OCalcLE_ServerControl.OCalcLEService.GetProjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetAnalysisInfoForProject", ReplyAction="http://tempuri.org/IOCalcLEService/GetAnalysisInfoForProjectResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetAnalysisInfoForProjectResponse GetAnalysisInfoForProject(OCalcLE_ServerControl.OCalcLEService.GetAnalysisInfoForProjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetAnalysisInfoForProject", ReplyAction="http://tempuri.org/IOCalcLEService/GetAnalysisInfoForProjectResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetAnalysisInfoForProjectResponse> GetAnalysisInfoForProjectAsync(OCalcLE_ServerControl.OCalcLEService.GetAnalysisInfoForProjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetSchema", ReplyAction="http://tempuri.org/IOCalcLEService/GetSchemaResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetSchemaResponse GetSchema(OCalcLE_ServerControl.OCalcLEService.GetSchemaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetSchema", ReplyAction="http://tempuri.org/IOCalcLEService/GetSchemaResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetSchemaResponse> GetSchemaAsync(OCalcLE_ServerControl.OCalcLEService.GetSchemaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetSchemasForProject", ReplyAction="http://tempuri.org/IOCalcLEService/GetSchemasForProjectResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetSchemasForProjectResponse GetSchemasForProject(OCalcLE_ServerControl.OCalcLEService.GetSchemasForProjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetSchemasForProject", ReplyAction="http://tempuri.org/IOCalcLEService/GetSchemasForProjectResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetSchemasForProjectResponse> GetSchemasForProjectAsync(OCalcLE_ServerControl.OCalcLEService.GetSchemasForProjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetActiveSchemaForProject", ReplyAction="http://tempuri.org/IOCalcLEService/GetActiveSchemaForProjectResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetActiveSchemaForProjectResponse GetActiveSchemaForProject(OCalcLE_ServerControl.OCalcLEService.GetActiveSchemaForProjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetActiveSchemaForProject", ReplyAction="http://tempuri.org/IOCalcLEService/GetActiveSchemaForProjectResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetActiveSchemaForProjectResponse> GetActiveSchemaForProjectAsync(OCalcLE_ServerControl.OCalcLEService.GetActiveSchemaForProjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetSchemaInfoForProject", ReplyAction="http://tempuri.org/IOCalcLEService/GetSchemaInfoForProjectResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetSchemaInfoForProjectResponse GetSchemaInfoForProject(OCalcLE_ServerControl.OCalcLEService.GetSchemaInfoForProjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetSchemaInfoForProject", ReplyAction="http://tempuri.org/IOCalcLEService/GetSchemaInfoForProjectResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetSchemaInfoForProjectResponse> GetSchemaInfoForProjectAsync(OCalcLE_ServerControl.OCalcLEService.GetSchemaInfoForProjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetSchemaIdforInternalId", ReplyAction="http://tempuri.org/IOCalcLEService/GetSchemaIdforInternalIdResponse")]
        OCalcLE_ServerControl.OCalcLEService.GetSchemaIdforInternalIdResponse GetSchemaIdforInternalId(OCalcLE_ServerControl.OCalcLEService.GetSchemaIdforInternalIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/GetSchemaIdforInternalId", ReplyAction="http://tempuri.org/IOCalcLEService/GetSchemaIdforInternalIdResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.GetSchemaIdforInternalIdResponse> GetSchemaIdforInternalIdAsync(OCalcLE_ServerControl.OCalcLEService.GetSchemaIdforInternalIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/UpdateCustomer", ReplyAction="http://tempuri.org/IOCalcLEService/UpdateCustomerResponse")]
        OCalcLE_ServerControl.OCalcLEService.UpdateCustomerResponse UpdateCustomer(OCalcLE_ServerControl.OCalcLEService.UpdateCustomerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/UpdateCustomer", ReplyAction="http://tempuri.org/IOCalcLEService/UpdateCustomerResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.UpdateCustomerResponse> UpdateCustomerAsync(OCalcLE_ServerControl.OCalcLEService.UpdateCustomerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/UpdateProject", ReplyAction="http://tempuri.org/IOCalcLEService/UpdateProjectResponse")]
        OCalcLE_ServerControl.OCalcLEService.UpdateProjectResponse UpdateProject(OCalcLE_ServerControl.OCalcLEService.UpdateProjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/UpdateProject", ReplyAction="http://tempuri.org/IOCalcLEService/UpdateProjectResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.UpdateProjectResponse> UpdateProjectAsync(OCalcLE_ServerControl.OCalcLEService.UpdateProjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/UpdateSchema", ReplyAction="http://tempuri.org/IOCalcLEService/UpdateSchemaResponse")]
        OCalcLE_ServerControl.OCalcLEService.UpdateSchemaResponse UpdateSchema(OCalcLE_ServerControl.OCalcLEService.UpdateSchemaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/UpdateSchema", ReplyAction="http://tempuri.org/IOCalcLEService/UpdateSchemaResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.UpdateSchemaResponse> UpdateSchemaAsync(OCalcLE_ServerControl.OCalcLEService.UpdateSchemaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/UpdateCollector", ReplyAction="http://tempuri.org/IOCalcLEService/UpdateCollectorResponse")]
        OCalcLE_ServerControl.OCalcLEService.UpdateCollectorResponse UpdateCollector(OCalcLE_ServerControl.OCalcLEService.UpdateCollectorRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/UpdateCollector", ReplyAction="http://tempuri.org/IOCalcLEService/UpdateCollectorResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.UpdateCollectorResponse> UpdateCollectorAsync(OCalcLE_ServerControl.OCalcLEService.UpdateCollectorRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/UpdateAnalysis", ReplyAction="http://tempuri.org/IOCalcLEService/UpdateAnalysisResponse")]
        OCalcLE_ServerControl.OCalcLEService.UpdateAnalysisResponse UpdateAnalysis(OCalcLE_ServerControl.OCalcLEService.UpdateAnalysisRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/UpdateAnalysis", ReplyAction="http://tempuri.org/IOCalcLEService/UpdateAnalysisResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.UpdateAnalysisResponse> UpdateAnalysisAsync(OCalcLE_ServerControl.OCalcLEService.UpdateAnalysisRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/UpdateCollectorProjectLink", ReplyAction="http://tempuri.org/IOCalcLEService/UpdateCollectorProjectLinkResponse")]
        OCalcLE_ServerControl.OCalcLEService.UpdateCollectorProjectLinkResponse UpdateCollectorProjectLink(OCalcLE_ServerControl.OCalcLEService.UpdateCollectorProjectLinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/UpdateCollectorProjectLink", ReplyAction="http://tempuri.org/IOCalcLEService/UpdateCollectorProjectLinkResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.UpdateCollectorProjectLinkResponse> UpdateCollectorProjectLinkAsync(OCalcLE_ServerControl.OCalcLEService.UpdateCollectorProjectLinkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/RemoveCollectorFromProject", ReplyAction="http://tempuri.org/IOCalcLEService/RemoveCollectorFromProjectResponse")]
        OCalcLE_ServerControl.OCalcLEService.RemoveCollectorFromProjectResponse RemoveCollectorFromProject(OCalcLE_ServerControl.OCalcLEService.RemoveCollectorFromProjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOCalcLEService/RemoveCollectorFromProject", ReplyAction="http://tempuri.org/IOCalcLEService/RemoveCollectorFromProjectResponse")]
        System.Threading.Tasks.Task<OCalcLE_ServerControl.OCalcLEService.RemoveCollectorFromProjectResponse> RemoveCollectorFromProjectAsync(OCalcLE_ServerControl.OCalcLEService.RemoveCollectorFromProjectRequest request);
    }
}
