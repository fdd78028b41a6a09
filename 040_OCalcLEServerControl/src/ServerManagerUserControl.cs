/*
 * Read-only wrappers that turn service records (customers, collectors, projects, analyses,
 * schemas) into display properties. SchemaManager binds a list of SchemaWrapper to a DataGridView,
 * where each public property becomes a column named after it. CustomerWrapper resolves its contact
 * names by searching the owning control's cCollectors list, so those columns depend on that list
 * being loaded first. Missing data is shown as "Unset" or an empty string rather than null.
 */
using System;
using System.Windows.Forms;
using OCalcLE_Test;
using OCalcLE_ServerControl.OCalcLEService;
using System.ServiceModel;
using OCalcLE_ServerControl;

namespace OCalcLE_ServerControl
{
    /// <summary>
    /// Exposes only the name of a CustomerWrapper, so a binding to it shows a single column.
    /// </summary>
    public class CustomerNameWrapper
    {
        public CustomerWrapper cCustomerWrapper;

        public CustomerNameWrapper(CustomerWrapper pCustomerWrapper)
        {
            cCustomerWrapper = pCustomerWrapper;
        }

        public string Customer_Name
        {
            get
            {
                return cCustomerWrapper.Customer_Name;
            }
        }
    }

    public class CustomerWrapper
    {
        /// <summary>
        /// The wrapped service record; every getter reads it directly, so changes to it show up on
        /// the next read.
        /// </summary>
        public Customer cCustomer;
        /// <summary>
        /// Needed only to reach cCollectors when resolving contact names.
        /// </summary>
        public ServerManagerUserControl cForm;

        public CustomerWrapper(Customer pCustomer, ServerManagerUserControl pForm)
        {
            cForm = pForm;
            cCustomer = pCustomer;
        }

        public string Customer_Name
        {
            get
            {
                return this.cCustomer.CompanyName;
            }
        }

        public string Phone_Number
        {
            get
            {
                return this.cCustomer.CorporatePhone;
            }
        }

        /// <summary>
        /// Linear search over the owner's collectors for the one whose Id equals
        /// PrimaryCollectorId. For example, a matching collector with UserName "jsmith" yields
        /// "jsmith"; a null list or no match yields "Unset".
        /// </summary>
        public string Primary_Contact
        {
            get
            {
                if (cForm.cCollectors != null)
                {
                    foreach (CollectorWrapper lCollector in cForm.cCollectors)
                    {
                        if (lCollector.cCollector.Id == cCustomer.PrimaryCollectorId)
                            return lCollector.Collector_Name;
                    }
                }
                return "Unset";
            }
        }

        /// <summary>
        /// Same search as Primary_Contact, matched on SecondaryCollectorId.
        /// </summary>
        public string Secondary_Contact
        {
            get
            {
                if (cForm.cCollectors != null)
                {
                    foreach (CollectorWrapper lCollector in cForm.cCollectors)
                    {
                        if (lCollector.cCollector.Id == cCustomer.SecondaryCollectorId)
                            return lCollector.Collector_Name;
                    }
                }
                return "Unset";
            }
        }
    }

    public class CollectorWrapper
    {
        public Collector cCollector;

        public CollectorWrapper(Collector pCollector)
        {
            cCollector = pCollector;
        }

        public string Collector_Name
        {
            get
            {
                return this.cCollector.UserName;
            }
        }

        public string Telephone_Number
        {
            get
            {
                return this.cCollector.Telephone;
            }
        }
    }

    public class ProjectWrapper
    {
        public Project cProject;
        ServerManagerUserControl cForm;

        public ProjectWrapper(Project pProject, ServerManagerUserControl pForm)
        {
            this.cForm = pForm;
            cProject = pProject;
        }

        public string Project_Name
        {
            get
            {
                return this.cProject.ProjectName;
            }
        }

        /// <summary>
        /// Returns the project name, so list controls that display items through ToString show the
        /// name rather than the type.
        /// </summary>
        public override string ToString()
        {
            return Project_Name;
        }

        public string Project_Status
        {
            get
            {
                return this.cProject.ProjectStatus;
            }
        }
    }

    public class AnalysisWrapper
    {
        public Analysis cAnalysis;
        /// <summary>
        /// The collector name is supplied by the caller at construction instead of being looked up,
        /// so it does not change if the collector list later changes.
        /// </summary>
        string cCollectorName = String.Empty;

        public AnalysisWrapper(Analysis pAnalysis, string pCollectorName)
        {
            this.cCollectorName = pCollectorName; 
            this.cAnalysis = pAnalysis;
        }

        public string Structure_ID
        {
            get
            {
                return this.cAnalysis.StructureId;
            }
        }

        public string Collected_By
        {
            get { return cCollectorName; }
        }

        public string Latitude
        {
            get
            {
                return this.cAnalysis.Latitude;
            }
        }

        public string Longitude
        {
            get
            {
                return this.cAnalysis.Longitude;
            }
        }

        /// <summary>
        /// Formatted with the default ToString of the creation timestamp, so the text follows the
        /// current culture.
        /// </summary>
        public string Collected_Date
        {
            get
            {
                return cAnalysis.__CreatedAt.ToString();
            }
        }

        /// <summary>
        /// A null download date becomes an empty string rather than text, so the column stays blank
        /// until a download is recorded.
        /// </summary>
        public string Downloaded_Date
        {
            get
            {
                if (this.cAnalysis.DownloadedDate == null) return String.Empty;

                return cAnalysis.DownloadedDate.ToString();
            }
        }
    }

    public class SchemaWrapper
    {
        /// <summary>
        /// Shared with SchemaManager, which edits Status and SchemaXml on this same object before
        /// sending updates.
        /// </summary>
        public Schema cSchema;
        public SchemaWrapper(Schema pSchema)
        {
            cSchema = pSchema;
        }

        public string Schema_Name
        {
            get
            {
                return cSchema.Name;
            }
        }

        public string Note
        {
            get 
            { 
                return cSchema.Note; 
            }
        }

        public DateTime Upload_Date
        {
            get
            {
                return cSchema.Date;
            }
        }

        public string Schema_Status
        {
            get
            {
                return cSchema.Status;
            }
        }

        /// <summary>
        /// The server Id, which SchemaManager passes to GetSchema when viewing.
        /// </summary>
        public string Schema_ID
        {
            get
            {
                return cSchema.Id;
            }
        }
    }

    
}
