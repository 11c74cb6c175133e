namespace PeldaTro.Client.DailyDilbertWS {
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DailyDilbertWS.DailyDilbertSoap")]
    public interface DailyDilbertSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/DailyDilbertImage", ReplyAction="*")]
        PeldaTro.Client.DailyDilbertWS.DailyDilbertImageResponse DailyDilbertImage(PeldaTro.Client.DailyDilbertWS.DailyDilbertImageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/DailyDilbertImagePath", ReplyAction="*")]
        PeldaTro.Client.DailyDilbertWS.DailyDilbertImagePathResponse DailyDilbertImagePath(PeldaTro.Client.DailyDilbertWS.DailyDilbertImagePathRequest request);
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="DailyDilbertImage", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DailyDilbertImageRequest {
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="DailyDilbertImageResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DailyDilbertImageResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public byte[] DailyDilbertImageResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="DailyDilbertImagePath", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DailyDilbertImagePathRequest {
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="DailyDilbertImagePathResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DailyDilbertImagePathResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string DailyDilbertImagePathResult;
    }
}
