/*
 * Round-trips WebClasses types through XmlSerializer to check their XML form. Serialise writes a
 * value to a string, and each test reads it back with a serializer for the same type.
 */
using System.IO;
using System.Xml.Serialization;
using WebClasses;
using Xunit;

namespace Tests
{
    public class WebClassesTests
    {
        static string Serialise<T>(T value)
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(writer, value);
            return writer.ToString();
        }

        [Fact]
        public void TransportTypeIsAnAttributeAndLogonResultsAreWritten()
        {
            // TransportType is written as an attribute named type, and it is read back from that
            // attribute.
            Assert.Contains("type=\"2\"", Serialise(new Transport { TransportType = 2 }));
            Assert.Equal(3, ((Transport)new XmlSerializer(typeof(Transport)).Deserialize(new StringReader("<Transport type=\"3\" />"))).TransportType);

            StandaloneLogonResult result = new StandaloneLogonResult { Credentials = new LoginCredentials { UserName = "admin" }, Response = SecurityInterface.LogonErrors.LogonSucceeded };
            StandaloneLogonResult read = (StandaloneLogonResult)new XmlSerializer(typeof(StandaloneLogonResult)).Deserialize(new StringReader(Serialise(result)));
            // The nested credentials survive a write followed by a read.
            Assert.Equal("admin", read.Credentials.UserName);
        }

        [Fact]
        public void DataParamsTravelInsideReturnDatas()
        {
            Data data = new Data();
            data.Name = "PupilData";
            data.DataParams = new DataParam[] { new DataParam { Name = "PupilId", Value = "1001" } };
            ReturnDatas datas = new ReturnDatas();
            // Datas is typed object[], so the ReturnDatas serializer must already know the Data
            // type; if it did not, XmlSerializer would throw when writing it.
            datas.Datas = new object[] { data };

            string xml = Serialise(datas);
            ReturnDatas read = (ReturnDatas)new XmlSerializer(typeof(ReturnDatas)).Deserialize(new StringReader(xml));

            DataParam param = ((Data)read.Datas[0]).DataParams[0];
            Assert.Equal("PupilId", param.Name);
            Assert.Equal("1001", param.Value);
        }
    }
}
