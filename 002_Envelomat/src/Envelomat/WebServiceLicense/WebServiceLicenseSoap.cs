namespace Envelomat.WebServiceLicense {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class WebServiceLicenseSoapClient : System.ServiceModel.ClientBase<WebServiceLicenseSoap>, WebServiceLicenseSoap {
        
        /// <summary>
        /// A constructor overload that uses the default client endpoint configuration
        /// </summary>
        public WebServiceLicenseSoapClient() {
        }
        
        /// <summary>
        /// A constructor overload that accepts the client endpoint's configuration name
        /// </summary>
        /// <param name="endpointConfigurationName">The name of the endpoint to draw configuration from</param>
        public WebServiceLicenseSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// A constructor overload that accepts the client endpoint's configuration name and remote address
        /// </summary>
        /// <param name="endpointConfigurationName">The name of the endpoint to draw configuration from</param>
        /// <param name="remoteAddress">The remote address</param>
        public WebServiceLicenseSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// A constructor overload that accepts the client endpoint's configuration name and remote address
        /// </summary>
        /// <param name="endpointConfigurationName">The name of the endpoint to draw configuration from</param>
        /// <param name="remoteAddress">The remote address</param>
        public WebServiceLicenseSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// A constructor overload that accepts the client endpoint's binding and endpoint addresss
        /// </summary>
        /// <param name="binding">The binding to use for the endpoint</param>
        /// <param name="remoteAddress">The remote address</param>
        public WebServiceLicenseSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Guid GetConnectionId(string computerId) {
            return base.Channel.GetConnectionId(computerId);
        }

        public object BackUpAsyn()
        {
            return base.Channel.BackUpAsyn();
        }
        public object BackUp(string backUpType)
        {
            return base.Channel.BackUp(backUpType);
        }
        public string LogError(string inputKey, string message)
        {
            return base.Channel.LogError(inputKey, message);
        }
        
        public string Activate(out string message, string inputKey, string inputStatValue)
        {
            return base.Channel.Activate(out message, inputKey, inputStatValue);
        }
        
        public string GetLicenceXml(System.Guid connectionId, string statValue)
        {
            return base.Channel.GetLicenceXml(connectionId, statValue);
        }
        
        public string CheckLicense(string inputKey, string inputStatValue)
        {
            return base.Channel.CheckLicense(inputKey, inputStatValue);
        }
        
        public string ActivateManual(string password, string userEmail, string licenseNumber, string activationCode, string language)
        {
            return base.Channel.ActivateManual(password, userEmail, licenseNumber, activationCode, language);
        }
        
        public object SendPassword(string password, string emailTo, string templateName, string language)
        {
            return base.Channel.SendPassword(password, emailTo, templateName, language);
        }

        public object SendEmail(string password, string templateName, string emailTo,
            System.Data.DataSet dataSet, string language, string attachmentPath)
        {
            return base.Channel.SendEmail(password, templateName, emailTo, dataSet, language, attachmentPath);
        }
        
        public System.Data.DataSet GetUserAddress(out string message, string connectionPassword, string email, string password)
        {
            return base.Channel.GetUserAddress(out message, connectionPassword, email, password);
        }
        
        public int UpdateEmail(out string message, string connectionPassword, string oldEmailEn, string oldPasswordEn, string newEmailEn, string newPasswordEn)
        {
            return base.Channel.UpdateEmail(out message, connectionPassword, oldEmailEn, oldPasswordEn, newEmailEn, newPasswordEn);
        }
        
        public System.Data.DataSet UpdateUserAddOrder(out string message, string connectionPassword, System.Data.DataSet dsUserOrder)
        {
            return base.Channel.UpdateUserAddOrder(out message, connectionPassword, dsUserOrder);
        }
        
        public bool CheckUserEmail(out string message, string connectionPassword, string email, string password)
        {
            return base.Channel.CheckUserEmail(out message, connectionPassword, email, password);
        }
        public System.Data.DataSet GetAdwordsInfo(string enStatValue)
        {
            return base.Channel.GetAdwordsInfo(enStatValue);
        }
    }

    [System.ServiceModel.ServiceContractAttribute(Namespace="http://vendor.example/", ConfigurationName="WebServiceLicense.WebServiceLicenseSoap")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface WebServiceLicenseSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/GetConnectionId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Guid GetConnectionId(string computerId);

        [System.ServiceModel.OperationContractAttribute(Action = "http://vendor.example/BackUpAsyn", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        object BackUpAsyn();
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [System.ServiceModel.OperationContractAttribute(Action = "http://vendor.example/BackUp", ReplyAction = "*")]
        object BackUp(string backUpType);
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [System.ServiceModel.OperationContractAttribute(Action = "http://vendor.example/LogError", ReplyAction = "*")]
        string LogError(string inputKey, string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/Activate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string Activate(out string message, string inputKey, string inputStatValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/GetLicenceXml", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetLicenceXml(System.Guid connectionId, string statValue);

        [System.ServiceModel.OperationContractAttribute(Action = "http://vendor.example/CheckLicense", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        string CheckLicense(string inputKey, string inputStatValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/ActivateManual", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string ActivateManual(string password, string userEmail, string licenseNumber, string activationCode, string language);

        [System.ServiceModel.OperationContractAttribute(Action = "http://vendor.example/SendPassword", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        object SendPassword(string password, string emailTo, string templateName, string language);

        [System.ServiceModel.OperationContractAttribute(Action = "http://vendor.example/SendEmail",
                    ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        object SendEmail(string password, string templateName, string emailTo,
            System.Data.DataSet dataSet, string language, string attachmentPath);

        [System.ServiceModel.OperationContractAttribute(Action = "http://vendor.example/GetUserAddress", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        System.Data.DataSet GetUserAddress(out string message, string connectionPassword, string email, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/UpdateEmail", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int UpdateEmail(out string message, string connectionPassword, string oldEmailEn, string oldPasswordEn, string newEmailEn, string newPasswordEn);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/UpdateUserAddOrder", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataSet UpdateUserAddOrder(out string message, string connectionPassword, System.Data.DataSet dsUserOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/CheckUserEmail", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool CheckUserEmail(out string message, string connectionPassword, string email, string password);

        [System.ServiceModel.OperationContractAttribute(Action = "http://vendor.example/GetAdwordsInfo", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        System.Data.DataSet GetAdwordsInfo(string enStatValue);
    }
}
