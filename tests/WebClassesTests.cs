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
        public void DataParamsTravelInsideReturnDatas()
        {
            Data data = new Data();
            data.Name = "PupilData";
            data.DataParams = new DataParam[] { new DataParam { Name = "PupilId", Value = "1001" } };
            ReturnDatas datas = new ReturnDatas();
            datas.Datas = new object[] { data };

            string xml = Serialise(datas);
            ReturnDatas read = (ReturnDatas)new XmlSerializer(typeof(ReturnDatas)).Deserialize(new StringReader(xml));

            DataParam param = ((Data)read.Datas[0]).DataParams[0];
            Assert.Equal("PupilId", param.Name);
            Assert.Equal("1001", param.Value);
        }
    }
}
