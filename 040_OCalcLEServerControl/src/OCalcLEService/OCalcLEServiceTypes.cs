namespace OCalcLE_ServerControl.OCalcLEService {
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [DataContract] public partial class Customer { [DataMember] public string Id; [DataMember] public string CompanyName; [DataMember] public string CorporatePhone; [DataMember] public string PrimaryCollectorId; [DataMember] public string SecondaryCollectorId; }
    [DataContract] public partial class Collector { [DataMember] public string Id; [DataMember] public string UserName; [DataMember] public string Password; [DataMember] public string Telephone; }
    [DataContract] public partial class Project { [DataMember] public string Id; [DataMember] public string CustomerId; [DataMember] public string ProjectName; [DataMember] public string ProjectStatus; }
    [DataContract] public partial class Analysis { [DataMember] public string Id; [DataMember] public string CustomerId; [DataMember] public string ProjectId; [DataMember] public string CollectorId; [DataMember] public string StructureId; [DataMember] public string Latitude; [DataMember] public string Longitude; [DataMember] public string AnalysisXml; [DataMember] public System.DateTime __CreatedAt; [DataMember] public System.DateTime? DownloadedDate; }
    [DataContract] public partial class Schema { [DataMember] public string Id; [DataMember] public string ProjectId; [DataMember] public string Name; [DataMember] public System.DateTime Date; [DataMember] public string Note; [DataMember] public string Status; [DataMember] public string SchemaXml; }
    [DataContract] public partial class CollectorProjectLink { [DataMember] public string Id; [DataMember] public string CollectorId; [DataMember] public string ProjectId; [DataMember] public string Role; }
    [DataContract] public partial class CollectorCustomerLink { [DataMember] public string Id; [DataMember] public string CollectorId; [DataMember] public string CustomerId; }
    [DataContract] public partial class ImageAnalysisLink { [DataMember] public string Id; [DataMember] public string AnalysisId; [DataMember] public string ImageId; }
    [DataContract] public partial class SchemaInternalSchemaLink { [DataMember] public string Id; [DataMember] public string SchemaId; [DataMember] public string InternalSchemaId; }
    [CollectionDataContract(Name="ArrayOfString", Namespace="http://tempuri.org/", ItemName="string")] public class ArrayOfString : System.Collections.Generic.List<string> { }
    [MessageContract(IsWrapped=false)] public partial class AddAnalysisRequest { [MessageBodyMember(Name="AddAnalysis", Namespace="http://tempuri.org/", Order=0)] public AddAnalysisRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddAnalysisRequestBody { [DataMember(Order=0)] public Analysis analysis; }
    [MessageContract(IsWrapped=false)] public partial class AddAnalysisResponse { [MessageBodyMember(Name="AddAnalysisResponse", Namespace="http://tempuri.org/", Order=0)] public AddAnalysisResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddAnalysisResponseBody { [DataMember(Order=0)] public Analysis AddAnalysisResult; }
    [MessageContract(IsWrapped=false)] public partial class AddCustomerRequest { [MessageBodyMember(Name="AddCustomer", Namespace="http://tempuri.org/", Order=0)] public AddCustomerRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddCustomerRequestBody { [DataMember(Order=0)] public Customer customer; }
    [MessageContract(IsWrapped=false)] public partial class AddCustomerResponse { [MessageBodyMember(Name="AddCustomerResponse", Namespace="http://tempuri.org/", Order=0)] public AddCustomerResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddCustomerResponseBody { [DataMember(Order=0)] public Customer AddCustomerResult; }
    [MessageContract(IsWrapped=false)] public partial class AddCollectorRequest { [MessageBodyMember(Name="AddCollector", Namespace="http://tempuri.org/", Order=0)] public AddCollectorRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddCollectorRequestBody { [DataMember(Order=0)] public Collector collector; }
    [MessageContract(IsWrapped=false)] public partial class AddCollectorResponse { [MessageBodyMember(Name="AddCollectorResponse", Namespace="http://tempuri.org/", Order=0)] public AddCollectorResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddCollectorResponseBody { [DataMember(Order=0)] public Collector AddCollectorResult; }
    [MessageContract(IsWrapped=false)] public partial class AddSchemaRequest { [MessageBodyMember(Name="AddSchema", Namespace="http://tempuri.org/", Order=0)] public AddSchemaRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddSchemaRequestBody { [DataMember(Order=0)] public Schema schema; }
    [MessageContract(IsWrapped=false)] public partial class AddSchemaResponse { [MessageBodyMember(Name="AddSchemaResponse", Namespace="http://tempuri.org/", Order=0)] public AddSchemaResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddSchemaResponseBody { [DataMember(Order=0)] public Schema AddSchemaResult; }
    [MessageContract(IsWrapped=false)] public partial class AddProjectRequest { [MessageBodyMember(Name="AddProject", Namespace="http://tempuri.org/", Order=0)] public AddProjectRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddProjectRequestBody { [DataMember(Order=0)] public Project project; }
    [MessageContract(IsWrapped=false)] public partial class AddProjectResponse { [MessageBodyMember(Name="AddProjectResponse", Namespace="http://tempuri.org/", Order=0)] public AddProjectResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddProjectResponseBody { [DataMember(Order=0)] public Project AddProjectResult; }
    [MessageContract(IsWrapped=false)] public partial class AddCollectorToCustomerRequest { [MessageBodyMember(Name="AddCollectorToCustomer", Namespace="http://tempuri.org/", Order=0)] public AddCollectorToCustomerRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddCollectorToCustomerRequestBody { [DataMember(Order=0)] public Customer customer; [DataMember(Order=1)] public Collector collector; }
    [MessageContract(IsWrapped=false)] public partial class AddCollectorToCustomerResponse { [MessageBodyMember(Name="AddCollectorToCustomerResponse", Namespace="http://tempuri.org/", Order=0)] public AddCollectorToCustomerResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddCollectorToCustomerResponseBody { [DataMember(Order=0)] public CollectorCustomerLink AddCollectorToCustomerResult; }
    [MessageContract(IsWrapped=false)] public partial class AddCollectorToProjectRequest { [MessageBodyMember(Name="AddCollectorToProject", Namespace="http://tempuri.org/", Order=0)] public AddCollectorToProjectRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddCollectorToProjectRequestBody { [DataMember(Order=0)] public Project project; [DataMember(Order=1)] public Collector collector; [DataMember(Order=2)] public string role; }
    [MessageContract(IsWrapped=false)] public partial class AddCollectorToProjectResponse { [MessageBodyMember(Name="AddCollectorToProjectResponse", Namespace="http://tempuri.org/", Order=0)] public AddCollectorToProjectResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddCollectorToProjectResponseBody { [DataMember(Order=0)] public CollectorProjectLink AddCollectorToProjectResult; }
    [MessageContract(IsWrapped=false)] public partial class AddImageBlobRequest { [MessageBodyMember(Name="AddImageBlob", Namespace="http://tempuri.org/", Order=0)] public AddImageBlobRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddImageBlobRequestBody { [DataMember(Order=0)] public System.Guid imageId; [DataMember(Order=1)] public string imageData; }
    [MessageContract(IsWrapped=false)] public partial class AddImageBlobResponse { [MessageBodyMember(Name="AddImageBlobResponse", Namespace="http://tempuri.org/", Order=0)] public AddImageBlobResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddImageBlobResponseBody { }
    [MessageContract(IsWrapped=false)] public partial class AddImageAnaysisLinkRequest { [MessageBodyMember(Name="AddImageAnaysisLink", Namespace="http://tempuri.org/", Order=0)] public AddImageAnaysisLinkRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddImageAnaysisLinkRequestBody { [DataMember(Order=0)] public string analysisId; [DataMember(Order=1)] public string imageId; }
    [MessageContract(IsWrapped=false)] public partial class AddImageAnaysisLinkResponse { [MessageBodyMember(Name="AddImageAnaysisLinkResponse", Namespace="http://tempuri.org/", Order=0)] public AddImageAnaysisLinkResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddImageAnaysisLinkResponseBody { [DataMember(Order=0)] public ImageAnalysisLink AddImageAnaysisLinkResult; }
    [MessageContract(IsWrapped=false)] public partial class AddInternalSchemaLinkRequest { [MessageBodyMember(Name="AddInternalSchemaLink", Namespace="http://tempuri.org/", Order=0)] public AddInternalSchemaLinkRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddInternalSchemaLinkRequestBody { [DataMember(Order=0)] public string schemaId; [DataMember(Order=1)] public string internalSchemaId; }
    [MessageContract(IsWrapped=false)] public partial class AddInternalSchemaLinkResponse { [MessageBodyMember(Name="AddInternalSchemaLinkResponse", Namespace="http://tempuri.org/", Order=0)] public AddInternalSchemaLinkResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class AddInternalSchemaLinkResponseBody { [DataMember(Order=0)] public SchemaInternalSchemaLink AddInternalSchemaLinkResult; }
    [MessageContract(IsWrapped=false)] public partial class GetCustomersRequest { [MessageBodyMember(Name="GetCustomers", Namespace="http://tempuri.org/", Order=0)] public GetCustomersRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetCustomersRequestBody { }
    [MessageContract(IsWrapped=false)] public partial class GetCustomersResponse { [MessageBodyMember(Name="GetCustomersResponse", Namespace="http://tempuri.org/", Order=0)] public GetCustomersResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetCustomersResponseBody { [DataMember(Order=0)] public Customer[] GetCustomersResult; }
    [MessageContract(IsWrapped=false)] public partial class GetCustomerRequest { [MessageBodyMember(Name="GetCustomer", Namespace="http://tempuri.org/", Order=0)] public GetCustomerRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetCustomerRequestBody { [DataMember(Order=0)] public string customerId; }
    [MessageContract(IsWrapped=false)] public partial class GetCustomerResponse { [MessageBodyMember(Name="GetCustomerResponse", Namespace="http://tempuri.org/", Order=0)] public GetCustomerResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetCustomerResponseBody { [DataMember(Order=0)] public Customer GetCustomerResult; }
    [MessageContract(IsWrapped=false)] public partial class GetCustomersForCollectorRequest { [MessageBodyMember(Name="GetCustomersForCollector", Namespace="http://tempuri.org/", Order=0)] public GetCustomersForCollectorRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetCustomersForCollectorRequestBody { [DataMember(Order=0)] public Collector collector; }
    [MessageContract(IsWrapped=false)] public partial class GetCustomersForCollectorResponse { [MessageBodyMember(Name="GetCustomersForCollectorResponse", Namespace="http://tempuri.org/", Order=0)] public GetCustomersForCollectorResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetCustomersForCollectorResponseBody { [DataMember(Order=0)] public Customer[] GetCustomersForCollectorResult; }
    [MessageContract(IsWrapped=false)] public partial class GetCollectorProjectLinkRequest { [MessageBodyMember(Name="GetCollectorProjectLink", Namespace="http://tempuri.org/", Order=0)] public GetCollectorProjectLinkRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetCollectorProjectLinkRequestBody { [DataMember(Order=0)] public string collectorProjectLinkId; }
    [MessageContract(IsWrapped=false)] public partial class GetCollectorProjectLinkResponse { [MessageBodyMember(Name="GetCollectorProjectLinkResponse", Namespace="http://tempuri.org/", Order=0)] public GetCollectorProjectLinkResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetCollectorProjectLinkResponseBody { [DataMember(Order=0)] public CollectorProjectLink GetCollectorProjectLinkResult; }
    [MessageContract(IsWrapped=false)] public partial class GetCollectorForUserNameRequest { [MessageBodyMember(Name="GetCollectorForUserName", Namespace="http://tempuri.org/", Order=0)] public GetCollectorForUserNameRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetCollectorForUserNameRequestBody { [DataMember(Order=0)] public string userName; }
    [MessageContract(IsWrapped=false)] public partial class GetCollectorForUserNameResponse { [MessageBodyMember(Name="GetCollectorForUserNameResponse", Namespace="http://tempuri.org/", Order=0)] public GetCollectorForUserNameResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetCollectorForUserNameResponseBody { [DataMember(Order=0)] public Collector GetCollectorForUserNameResult; }
    [MessageContract(IsWrapped=false)] public partial class GetCollectorsForCustomerRequest { [MessageBodyMember(Name="GetCollectorsForCustomer", Namespace="http://tempuri.org/", Order=0)] public GetCollectorsForCustomerRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetCollectorsForCustomerRequestBody { [DataMember(Order=0)] public Customer customer; }
    [MessageContract(IsWrapped=false)] public partial class GetCollectorsForCustomerResponse { [MessageBodyMember(Name="GetCollectorsForCustomerResponse", Namespace="http://tempuri.org/", Order=0)] public GetCollectorsForCustomerResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetCollectorsForCustomerResponseBody { [DataMember(Order=0)] public Collector[] GetCollectorsForCustomerResult; }
    [MessageContract(IsWrapped=false)] public partial class GetCollectorsForProjectRequest { [MessageBodyMember(Name="GetCollectorsForProject", Namespace="http://tempuri.org/", Order=0)] public GetCollectorsForProjectRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetCollectorsForProjectRequestBody { [DataMember(Order=0)] public Project project; }
    [MessageContract(IsWrapped=false)] public partial class GetCollectorsForProjectResponse { [MessageBodyMember(Name="GetCollectorsForProjectResponse", Namespace="http://tempuri.org/", Order=0)] public GetCollectorsForProjectResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetCollectorsForProjectResponseBody { [DataMember(Order=0)] public Collector[] GetCollectorsForProjectResult; }
    [MessageContract(IsWrapped=false)] public partial class GetProjectsRequest { [MessageBodyMember(Name="GetProjects", Namespace="http://tempuri.org/", Order=0)] public GetProjectsRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetProjectsRequestBody { }
    [MessageContract(IsWrapped=false)] public partial class GetProjectsResponse { [MessageBodyMember(Name="GetProjectsResponse", Namespace="http://tempuri.org/", Order=0)] public GetProjectsResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetProjectsResponseBody { [DataMember(Order=0)] public Project[] GetProjectsResult; }
    [MessageContract(IsWrapped=false)] public partial class GetProjectsForCollectorRequest { [MessageBodyMember(Name="GetProjectsForCollector", Namespace="http://tempuri.org/", Order=0)] public GetProjectsForCollectorRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetProjectsForCollectorRequestBody { [DataMember(Order=0)] public Collector collector; }
    [MessageContract(IsWrapped=false)] public partial class GetProjectsForCollectorResponse { [MessageBodyMember(Name="GetProjectsForCollectorResponse", Namespace="http://tempuri.org/", Order=0)] public GetProjectsForCollectorResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetProjectsForCollectorResponseBody { [DataMember(Order=0)] public Project[] GetProjectsForCollectorResult; }
    [MessageContract(IsWrapped=false)] public partial class GetAnalysisRequest { [MessageBodyMember(Name="GetAnalysis", Namespace="http://tempuri.org/", Order=0)] public GetAnalysisRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetAnalysisRequestBody { [DataMember(Order=0)] public string analysisId; }
    [MessageContract(IsWrapped=false)] public partial class GetAnalysisResponse { [MessageBodyMember(Name="GetAnalysisResponse", Namespace="http://tempuri.org/", Order=0)] public GetAnalysisResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetAnalysisResponseBody { [DataMember(Order=0)] public Analysis GetAnalysisResult; }
    [MessageContract(IsWrapped=false)] public partial class GetAnalysesForProjectCollectorRequest { [MessageBodyMember(Name="GetAnalysesForProjectCollector", Namespace="http://tempuri.org/", Order=0)] public GetAnalysesForProjectCollectorRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetAnalysesForProjectCollectorRequestBody { [DataMember(Order=0)] public Project project; [DataMember(Order=1)] public Collector collector; }
    [MessageContract(IsWrapped=false)] public partial class GetAnalysesForProjectCollectorResponse { [MessageBodyMember(Name="GetAnalysesForProjectCollectorResponse", Namespace="http://tempuri.org/", Order=0)] public GetAnalysesForProjectCollectorResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetAnalysesForProjectCollectorResponseBody { [DataMember(Order=0)] public Analysis[] GetAnalysesForProjectCollectorResult; }
    [MessageContract(IsWrapped=false)] public partial class GetAnalysisIdsForProjectCollectorRequest { [MessageBodyMember(Name="GetAnalysisIdsForProjectCollector", Namespace="http://tempuri.org/", Order=0)] public GetAnalysisIdsForProjectCollectorRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetAnalysisIdsForProjectCollectorRequestBody { [DataMember(Order=0)] public Project project; [DataMember(Order=1)] public Collector collector; }
    [MessageContract(IsWrapped=false)] public partial class GetAnalysisIdsForProjectCollectorResponse { [MessageBodyMember(Name="GetAnalysisIdsForProjectCollectorResponse", Namespace="http://tempuri.org/", Order=0)] public GetAnalysisIdsForProjectCollectorResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetAnalysisIdsForProjectCollectorResponseBody { [DataMember(Order=0)] public ArrayOfString GetAnalysisIdsForProjectCollectorResult; }
    [MessageContract(IsWrapped=false)] public partial class GetImageBlobRequest { [MessageBodyMember(Name="GetImageBlob", Namespace="http://tempuri.org/", Order=0)] public GetImageBlobRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetImageBlobRequestBody { [DataMember(Order=0)] public string imageId; }
    [MessageContract(IsWrapped=false)] public partial class GetImageBlobResponse { [MessageBodyMember(Name="GetImageBlobResponse", Namespace="http://tempuri.org/", Order=0)] public GetImageBlobResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetImageBlobResponseBody { [DataMember(Order=0)] public string GetImageBlobResult; }
    [MessageContract(IsWrapped=false)] public partial class GetImageIdsForAnalysisRequest { [MessageBodyMember(Name="GetImageIdsForAnalysis", Namespace="http://tempuri.org/", Order=0)] public GetImageIdsForAnalysisRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetImageIdsForAnalysisRequestBody { [DataMember(Order=0)] public string analysisId; }
    [MessageContract(IsWrapped=false)] public partial class GetImageIdsForAnalysisResponse { [MessageBodyMember(Name="GetImageIdsForAnalysisResponse", Namespace="http://tempuri.org/", Order=0)] public GetImageIdsForAnalysisResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetImageIdsForAnalysisResponseBody { [DataMember(Order=0)] public ArrayOfString GetImageIdsForAnalysisResult; }
    [MessageContract(IsWrapped=false)] public partial class GetProjectRequest { [MessageBodyMember(Name="GetProject", Namespace="http://tempuri.org/", Order=0)] public GetProjectRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetProjectRequestBody { [DataMember(Order=0)] public string projectId; }
    [MessageContract(IsWrapped=false)] public partial class GetProjectResponse { [MessageBodyMember(Name="GetProjectResponse", Namespace="http://tempuri.org/", Order=0)] public GetProjectResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetProjectResponseBody { [DataMember(Order=0)] public Project GetProjectResult; }
    [MessageContract(IsWrapped=false)] public partial class GetAnalysisInfoForProjectRequest { [MessageBodyMember(Name="GetAnalysisInfoForProject", Namespace="http://tempuri.org/", Order=0)] public GetAnalysisInfoForProjectRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetAnalysisInfoForProjectRequestBody { [DataMember(Order=0)] public Project project; [DataMember(Order=1)] public bool onlyUndownloaded; [DataMember(Order=2)] public System.DateTime? startDateTime; [DataMember(Order=3)] public System.DateTime? endDateTime; }
    [MessageContract(IsWrapped=false)] public partial class GetAnalysisInfoForProjectResponse { [MessageBodyMember(Name="GetAnalysisInfoForProjectResponse", Namespace="http://tempuri.org/", Order=0)] public GetAnalysisInfoForProjectResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetAnalysisInfoForProjectResponseBody { [DataMember(Order=0)] public Analysis[] GetAnalysisInfoForProjectResult; }
    [MessageContract(IsWrapped=false)] public partial class GetSchemaRequest { [MessageBodyMember(Name="GetSchema", Namespace="http://tempuri.org/", Order=0)] public GetSchemaRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetSchemaRequestBody { [DataMember(Order=0)] public string schemaId; }
    [MessageContract(IsWrapped=false)] public partial class GetSchemaResponse { [MessageBodyMember(Name="GetSchemaResponse", Namespace="http://tempuri.org/", Order=0)] public GetSchemaResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetSchemaResponseBody { [DataMember(Order=0)] public Schema GetSchemaResult; }
    [MessageContract(IsWrapped=false)] public partial class GetSchemasForProjectRequest { [MessageBodyMember(Name="GetSchemasForProject", Namespace="http://tempuri.org/", Order=0)] public GetSchemasForProjectRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetSchemasForProjectRequestBody { [DataMember(Order=0)] public Project project; }
    [MessageContract(IsWrapped=false)] public partial class GetSchemasForProjectResponse { [MessageBodyMember(Name="GetSchemasForProjectResponse", Namespace="http://tempuri.org/", Order=0)] public GetSchemasForProjectResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetSchemasForProjectResponseBody { [DataMember(Order=0)] public Schema[] GetSchemasForProjectResult; }
    [MessageContract(IsWrapped=false)] public partial class GetActiveSchemaForProjectRequest { [MessageBodyMember(Name="GetActiveSchemaForProject", Namespace="http://tempuri.org/", Order=0)] public GetActiveSchemaForProjectRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetActiveSchemaForProjectRequestBody { [DataMember(Order=0)] public Project project; }
    [MessageContract(IsWrapped=false)] public partial class GetActiveSchemaForProjectResponse { [MessageBodyMember(Name="GetActiveSchemaForProjectResponse", Namespace="http://tempuri.org/", Order=0)] public GetActiveSchemaForProjectResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetActiveSchemaForProjectResponseBody { [DataMember(Order=0)] public Schema GetActiveSchemaForProjectResult; }
    [MessageContract(IsWrapped=false)] public partial class GetSchemaInfoForProjectRequest { [MessageBodyMember(Name="GetSchemaInfoForProject", Namespace="http://tempuri.org/", Order=0)] public GetSchemaInfoForProjectRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetSchemaInfoForProjectRequestBody { [DataMember(Order=0)] public Project project; }
    [MessageContract(IsWrapped=false)] public partial class GetSchemaInfoForProjectResponse { [MessageBodyMember(Name="GetSchemaInfoForProjectResponse", Namespace="http://tempuri.org/", Order=0)] public GetSchemaInfoForProjectResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetSchemaInfoForProjectResponseBody { [DataMember(Order=0)] public Schema[] GetSchemaInfoForProjectResult; }
    [MessageContract(IsWrapped=false)] public partial class GetSchemaIdforInternalIdRequest { [MessageBodyMember(Name="GetSchemaIdforInternalId", Namespace="http://tempuri.org/", Order=0)] public GetSchemaIdforInternalIdRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetSchemaIdforInternalIdRequestBody { [DataMember(Order=0)] public string internalSchemaId; }
    [MessageContract(IsWrapped=false)] public partial class GetSchemaIdforInternalIdResponse { [MessageBodyMember(Name="GetSchemaIdforInternalIdResponse", Namespace="http://tempuri.org/", Order=0)] public GetSchemaIdforInternalIdResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class GetSchemaIdforInternalIdResponseBody { [DataMember(Order=0)] public string GetSchemaIdforInternalIdResult; }
    [MessageContract(IsWrapped=false)] public partial class UpdateCustomerRequest { [MessageBodyMember(Name="UpdateCustomer", Namespace="http://tempuri.org/", Order=0)] public UpdateCustomerRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class UpdateCustomerRequestBody { [DataMember(Order=0)] public Customer customer; }
    [MessageContract(IsWrapped=false)] public partial class UpdateCustomerResponse { [MessageBodyMember(Name="UpdateCustomerResponse", Namespace="http://tempuri.org/", Order=0)] public UpdateCustomerResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class UpdateCustomerResponseBody { }
    [MessageContract(IsWrapped=false)] public partial class UpdateProjectRequest { [MessageBodyMember(Name="UpdateProject", Namespace="http://tempuri.org/", Order=0)] public UpdateProjectRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class UpdateProjectRequestBody { [DataMember(Order=0)] public Project project; }
    [MessageContract(IsWrapped=false)] public partial class UpdateProjectResponse { [MessageBodyMember(Name="UpdateProjectResponse", Namespace="http://tempuri.org/", Order=0)] public UpdateProjectResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class UpdateProjectResponseBody { }
    [MessageContract(IsWrapped=false)] public partial class UpdateSchemaRequest { [MessageBodyMember(Name="UpdateSchema", Namespace="http://tempuri.org/", Order=0)] public UpdateSchemaRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class UpdateSchemaRequestBody { [DataMember(Order=0)] public Schema schema; }
    [MessageContract(IsWrapped=false)] public partial class UpdateSchemaResponse { [MessageBodyMember(Name="UpdateSchemaResponse", Namespace="http://tempuri.org/", Order=0)] public UpdateSchemaResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class UpdateSchemaResponseBody { }
    [MessageContract(IsWrapped=false)] public partial class UpdateCollectorRequest { [MessageBodyMember(Name="UpdateCollector", Namespace="http://tempuri.org/", Order=0)] public UpdateCollectorRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class UpdateCollectorRequestBody { [DataMember(Order=0)] public Collector collector; }
    [MessageContract(IsWrapped=false)] public partial class UpdateCollectorResponse { [MessageBodyMember(Name="UpdateCollectorResponse", Namespace="http://tempuri.org/", Order=0)] public UpdateCollectorResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class UpdateCollectorResponseBody { }
    [MessageContract(IsWrapped=false)] public partial class UpdateAnalysisRequest { [MessageBodyMember(Name="UpdateAnalysis", Namespace="http://tempuri.org/", Order=0)] public UpdateAnalysisRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class UpdateAnalysisRequestBody { [DataMember(Order=0)] public Analysis analysis; }
    [MessageContract(IsWrapped=false)] public partial class UpdateAnalysisResponse { [MessageBodyMember(Name="UpdateAnalysisResponse", Namespace="http://tempuri.org/", Order=0)] public UpdateAnalysisResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class UpdateAnalysisResponseBody { }
    [MessageContract(IsWrapped=false)] public partial class UpdateCollectorProjectLinkRequest { [MessageBodyMember(Name="UpdateCollectorProjectLink", Namespace="http://tempuri.org/", Order=0)] public UpdateCollectorProjectLinkRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class UpdateCollectorProjectLinkRequestBody { [DataMember(Order=0)] public CollectorProjectLink collectorProjectLink; }
    [MessageContract(IsWrapped=false)] public partial class UpdateCollectorProjectLinkResponse { [MessageBodyMember(Name="UpdateCollectorProjectLinkResponse", Namespace="http://tempuri.org/", Order=0)] public UpdateCollectorProjectLinkResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class UpdateCollectorProjectLinkResponseBody { }
    [MessageContract(IsWrapped=false)] public partial class RemoveCollectorFromProjectRequest { [MessageBodyMember(Name="RemoveCollectorFromProject", Namespace="http://tempuri.org/", Order=0)] public RemoveCollectorFromProjectRequestBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class RemoveCollectorFromProjectRequestBody { [DataMember(Order=0)] public Project project; [DataMember(Order=1)] public Collector collector; }
    [MessageContract(IsWrapped=false)] public partial class RemoveCollectorFromProjectResponse { [MessageBodyMember(Name="RemoveCollectorFromProjectResponse", Namespace="http://tempuri.org/", Order=0)] public RemoveCollectorFromProjectResponseBody Body; }
    [DataContract(Namespace="http://tempuri.org/")] public partial class RemoveCollectorFromProjectResponseBody { }
}
