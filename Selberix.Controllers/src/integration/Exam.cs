using System;
using System.Text;
using Ralvinex.View.Plugins;
using System.Collections;
using System.Collections.Generic;
using Selberix.Controllers.Abstract;
namespace Selberix.Controllers.integration{
	using Selberix.Controllers.Plugins;
	public class Exam:ControllerProperty{
		public override string Mapping{
			get{ return "Jobmate.Exam_Questions";}
		}
		[Select(StatementID = "Common_")][MyLogin][Data]
		public virtual string CompleteExamAction(IDictionary context){
			StringBuilder sb = new StringBuilder();
			bool hasPrevious	 = false;
			sb.Append("{answers:[");
			foreach(IDictionary question in ((IList<IDictionary>)context["Common_"])){
				if(hasPrevious ) sb.Append(",");
				sb.Append("\"");
				// Each question's OptionAnswer value is written between double quotes, without
				// escaping, and commas separate the entries.
				sb.Append(question["OptionAnswer"]); 
				sb.Append("\"");
				hasPrevious = true;
			}
			sb.Append("],msg:\"");
			StringBuilder answer = new StringBuilder();
			int total = 0;
			// total is the highest index of the OptionAnswer keys.
			foreach(DictionaryEntry item in context){
				int index;
				// "OptionAnswer" is 12 characters long, so Substring(12) leaves the number: a key
				// "OptionAnswer7" raises total to 7, and "OptionAnswerX" fails the parse and is
				// skipped.
				if(item.Key.ToString().StartsWith("OptionAnswer") && int.TryParse(item.Key.ToString().Substring(12), out index)){total = Math.Max(total, index);}
			}
			hasPrevious	 = false;
			// Reads numbered keys in order from 1; a missing one leaves its place empty.
			for(int i = 1; i <= total;i++){
				string optionAnswer = "OptionAnswer"+i;
				// Pipes go between places, so OptionAnswer1=A and OptionAnswer3=C with no
				// OptionAnswer2 give "A||C".
				if(hasPrevious ) answer.Append("|");
				hasPrevious = true;
				if(context.Contains(optionAnswer)){
					answer.Append(context[optionAnswer]); 
				}
			}
			context["answers"]	 = answer.ToString();
			// context["answers"] must already hold the joined text here, and context["Answers"] is
			// read only after this call.
			new GetAttribute{Key = "Jobmate.Exam_Questions.Answers"}.Beforehand(context);
			IDictionary Answers	 = (IDictionary)context["Answers"];
			// The message reports the "total" and "rightTotal" entries of that dictionary.
			sb.Append("总计："+Answers["total"] +"题，答对" +Answers["rightTotal"]+"题\"}");
			return sb.ToString();
		}
	}
}
